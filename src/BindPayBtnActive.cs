/*
 * Shows PayManager's remove-ads button while this object is enabled, unless the pay_noad
 * preference is 1, and hides the button again on disable.
 */
using UnityEngine;

public class BindPayBtnActive : MonoBehaviour {

    void OnEnable()
    {
      
        if (PayManager._instance)
        {
            if (PlayerPrefs.GetInt("pay_noad")==1)
            {
                return;
            }
            PayManager._instance.showRemoveAdBt();
        }
        else
        {
            // When PayManager has no instance yet, the check is retried once, 0.01 seconds later,
            // through iv.
            Invoke("iv", 0.01f);
        }
    }
    void iv()
    {
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            return;
        }
        PayManager._instance.showRemoveAdBt();
    }
    void OnDisable()
    {
        if (PayManager._instance)
        {
            PayManager._instance.adbtn.SetActive(false);
        }
    }
}
