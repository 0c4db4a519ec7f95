/*
 * Switches its own GameObject on or off by language. The chinese_show variant is active only when
 * LanguageManager reports type 1, and the english_show variant only for any other type.
 */
using UnityEngine;

public class Chinese_show : MonoBehaviour {

    public enum showType
    {
        chinese_show = 0,
        english_show =1
    }

    public showType chinaShow;
	// Use this for initialization
	void Start () {
        showorhide();
    }

    void OnEnable()
    {
        showorhide();
    }
    /// <summary>
    /// Runs in both Start and OnEnable. Deactivating the object here stops further OnEnable calls
    /// until something else reactivates it.
    /// </summary>
    public void showorhide()
    {
        if (chinaShow==showType.chinese_show)
        {
            if (LanguageManager.getLanguageType() == 1)
            {
                this.gameObject.SetActive(true);
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
        if (chinaShow == showType.english_show)
        {
            if (LanguageManager.getLanguageType() == 1)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                this.gameObject.SetActive(true);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
