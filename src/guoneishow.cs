/*
 * Keeps this object active only for language type 1 and hides it, along with loading, otherwise.
 * Because hasshow is static, loading is shown at most once per run.
 */
using UnityEngine;

public class guoneishow : MonoBehaviour {

    public GameObject loading;
    static bool hasshow;
    // Use this for initialization
    void Start () {
        if (LanguageManager.getLanguageType()==1)
        {
            gameObject.SetActive(true);
            if (loading&& !hasshow)
            {
                hasshow = true;
                loading.SetActive(true);
            }
        }
        else
        {
            gameObject.SetActive(false);
            if (loading)
            {
                loading.SetActive(false);
            }
        }
    }
}
