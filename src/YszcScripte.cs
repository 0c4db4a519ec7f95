/*
 * At Start, hides its object unless ADManager.isGuoNei is set. clickMore forwards to
 * ADManager.yizc.
 */
using UnityEngine;

public class YszcScripte : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (!ADManager._instance.isGuoNei)
        {
            gameObject.SetActive(false);
        }
	}
    public void clickMore()
    {
        ADManager._instance.yizc();
    }
}
