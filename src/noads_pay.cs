/*
 * Hides and registers itself like the other remove-ads buttons. It also offers Pay, which buys
 * product 0 and marks ads as removed.
 */
using UnityEngine;

public class noads_pay : MonoBehaviour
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
    public void Pay(){
        // The success callback is stored only if no other request is pending.
        PayManager._instance.pay(0,2.99f,"Remove advertising",()=>{
            PlayerPrefs.SetInt("pay_noad",1);
            PayManager._instance.noadSuccess();
        });
    }
}
