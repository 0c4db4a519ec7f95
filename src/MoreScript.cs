/*
 * At Start, hides its object unless ADManager's isGuoNei is set. clickMore forwards to
 * ADManager.more.
 */
using UnityEngine;

public class MoreScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (!ADManager._instance.isGuoNei)
        {
            gameObject.SetActive(false);
        }
	}
    public void clickMore()
    {
        ADManager._instance.more();
    }


}
