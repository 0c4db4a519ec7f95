/*
 * Requests an interstitial, then loads the saved level, or a random level from index 1 once the
 * saved level reaches the last build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    void Start()
    {
        ADManager._instance.showInsert();
        if (PlayerPrefs.GetInt("level", 1) >= SceneManager.sceneCountInBuildSettings - 1)
        {
            SceneManager.LoadScene(Random.Range(1, SceneManager.sceneCountInBuildSettings));

        }
        else
        {
            // The saved level value is used directly as the build index, and it defaults to 1.
            SceneManager.LoadScene(PlayerPrefs.GetInt("level", 1));
        }
    }
    public void ys()
    {
        ADManager._instance.showInsertB();
    }

}
