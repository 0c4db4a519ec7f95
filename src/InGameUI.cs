/*
 * Drives the in-level UI, which shows the level label, the win and fail panels, particles, sounds
 * and retry or next navigation. Several of these steps ask ADManager for an interstitial.
 * FillTriger calls particleComplete, LevelCompleted and LevelFailed by name through Invoke, so
 * renaming them breaks those calls silently.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
public class InGameUI : MonoBehaviour
{
    public GameObject levelCompletePanel;
    public GameObject levelFailedPanel;
    public GameObject levelCompletedParticle;
    public GameObject ballParticle;
    public GameObject header;
    public GameObject help;
    public TextMeshProUGUI levelNumber;
    public TextMeshProUGUI headCount;
    public TextMeshProUGUI ballScore;
    public TextMeshProUGUI finalBalScore;
    public TextMeshProUGUI failText;
    public static InGameUI instance;

    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {

        // The label is a fixed prefix plus the scene name, so scene names are expected to be level
        // numbers.
        levelNumber.text = "关卡" + SceneManager.GetActiveScene().name;

    }
    public void ys()
    {
        // Skips showInsert's one-second delay, but the pay_noad, strategy and cooldown checks
        // still apply.
        ADManager._instance.showInsertB();
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void OnRetryButtonPress()
    {
        // The scene load takes effect at the end of the frame; the ad request still reaches
        // ADManager, which persists across loads.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        ADManager._instance.showInsert();
    }
    public void OnNextButtonPress()
    {

        // Once the saved level reaches the last build index, the next scene is picked at random
        // from the levels, indices 1 to count-1; Random.Range with int arguments excludes the
        // maximum.
        if (PlayerPrefs.GetInt("level", 1) >= SceneManager.sceneCountInBuildSettings - 1)
        {
            SceneManager.LoadScene(Random.Range(1, SceneManager.sceneCountInBuildSettings));
            ADManager._instance.showInsert();
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            // The stored level grows by one with each advance, from the default of 1.
            PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level", 1) + 1);
            ADManager._instance.showInsert();
        }
        // continueLevelnumber rises on every Next press, random picks included, while level stops
        // rising at the last index.
        PlayerPrefs.SetInt("continueLevelnumber", PlayerPrefs.GetInt("continueLevelnumber", 1) + 1);
    }
    public void LevelCompleted()
    {
        header.SetActive(false);
        Invoke("ActiveLevelCompletePannel", 1.3f);

    }
    void ActiveLevelCompletePannel()
    {
        levelCompletePanel.SetActive(true);
        ADManager._instance.showInsert();
        Debug.Log("Level Success");
    }
    public void LevelFailed()
    {
        header.SetActive(false);
        levelFailedPanel.SetActive(true);
        ADManager._instance.showInsert();
        if (SoundManager.instance)
            SoundManager.instance.playMySound(SoundManager.instance.levelFail);
    }

    public void particleComplete()
    {
        GameObject t = Instantiate(levelCompletedParticle);
        // The particles are placed 4 units along world z from the camera.
        t.transform.position = Cam.instance.transform.position + new Vector3(0, 0, 4);
        t.GetComponent<ParticleSystem>().Play();
        if (SoundManager.instance)
            SoundManager.instance.playMySound(SoundManager.instance.levelComplete);
    }

    public void BallParticle()
    {
        GameObject t = Instantiate(ballParticle);
        // The particles spawn at the position of FillTriger's child 1.
        t.transform.position = FillTriger.instance.transform.GetChild(1).position + new Vector3(0, 0, 0);
        t.GetComponent<ParticleSystem>().Play();
        if (SoundManager.instance)
            SoundManager.instance.playMySound(SoundManager.instance.ballCreate);
    }

}
