/*
 * Tests the ad and payment hooks. It shows a stored item count from PlayerPrefs and adds one when
 * a rewarded video finishes, when a payment succeeds or when an order with id 2 arrives. Its other
 * buttons pass straight through to ADManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Demo : MonoBehaviour
{
    public Text goodnum;
    public GameObject menu;//测试菜单

    private void Awake() {
        // A missing key reads as 0, so a fresh install shows 0.
        goodnum.text = PlayerPrefs.GetInt("gooditme")+"";
    }
    // Start is called before the first frame update
    void Start()
    {
        //vivo游戏中心的
        PayManager._instance.register_ordercb(orderSuccess);

        // The menu disappears two seconds after start and comes back two seconds later.
        Invoke("hide",2);Invoke("show",4);
    }
    void hide(){
        menu.SetActive(false);
    }
    void show(){
        menu.SetActive(true);
    }

    //===============广告相关===========

    public void showInsert(){
        ADManager._instance.showInsert();
    }
    public void showVideo(){
        ADManager._instance.showVideo(()=>{
            print("这里写获得奖励的方法");
            // The video reward goes through id 2, so it uses the same increment as a store order.
            orderSuccess(2);
        }, null);
    }
    public void showBanner(){
        ADManager._instance.showBanner();
    }

    //==============支付相关
    public void pay(int id){//vivo支付
        PayManager._instance.pay(id,2,"add",()=>{
            print("这里写获得奖励的方法");
            PlayerPrefs.SetInt("gooditme",PlayerPrefs.GetInt("gooditme")+1);
            goodnum.text = PlayerPrefs.GetInt("gooditme")+"";
        });
    }
    public void orderSuccess(int id){//处理游戏道具
        if(id==2){
            PlayerPrefs.SetInt("gooditme",PlayerPrefs.GetInt("gooditme")+1);
            goodnum.text = PlayerPrefs.GetInt("gooditme")+"";
        }
    }

    public void more(){//更多游戏
        ADManager._instance.more();
    }
    public void yszc(){//隐私政策
        ADManager._instance.yizc();
    }
    public void exitgame(){
        ADManager._instance.exitGame();
    }

    //=======================vivo游戏中心
    public void enterGameCenter(){
        ADManager._instance.enterVivoGameCenter(()=>{
            print("获得奖励");
        });
    }
}
