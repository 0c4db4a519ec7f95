/*
 * Hides its own GameObject two seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadingEnable : MonoBehaviour
{
    // Use this for initialization

    void Start()
    {
        Invoke("dispear", 2f);
    }
    void dispear()
    {
        gameObject.SetActive(false);
    }
}
