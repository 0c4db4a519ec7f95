using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hides its object when ads are switched off (ggtype 0).
/// </summary>
public class ADGGType : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
	
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }
    void OnEnable()
    {
		// The short delay lets ADManager finish setting up before ggtype is read.
		Invoke("iv",0.01f);
    }
	void iv()
	{
		if (ADManager._instance.ggtype == 0) {
           	gameObject.SetActive (false);
        }
	}
}
