/*
 * Hides this object if remove-ads was already bought, and registers it so a later purchase turns
 * it off too.
 */
using UnityEngine;

public class bingOtherNoadBtn : MonoBehaviour
{
    void Start()
    {
        int i = PlayerPrefs.GetInt("pay_noad");
        if(i==1){
            this.gameObject.active = false;
        }
        print("==haspaynoad=="+i);
        PayManager._instance.noad_bind_object.Add(this.gameObject,1);
    }
}
