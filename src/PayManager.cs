/*
 * Runs in-app purchases through a static Java "pay" method and sends the results back to game
 * callbacks and saved flags. One instance survives scene loads. pay stores the success and failure
 * callbacks and sets isPay, which blocks new purchases until paySuccess, payFalse or orderSuccess
 * clears it. Id 0 means remove ads: a successful order writes pay_noad, hides the button and the
 * tip, and turns off every object in noad_bind_object. Other ids go to the single callback set
 * through register_ordercb.
 */
using System.Collections.Generic;
using UnityEngine;

public class PayManager : MonoBehaviour
{
    public static PayManager _instance = null;

    public GameObject adbtn;
    public GameObject noadtip;

    /// <summary>
    /// Add throws ArgumentException if the same object registers twice, because dictionary keys
    /// must be unique.
    /// </summary>
    [HideInInspector]
    public Dictionary<GameObject, int> noad_bind_object = new Dictionary<GameObject, int>();//把含有所有购买广告道具节点，全部放到这里，购买成功代码会把这些节点全部设置为false
    
    private GameObject payobj;

    private System.Action paycallback = null;//购物成功的回调
    private System.Action paycallbackfalse = null;//购物失败的回调

    /// <summary>
    /// Stays true while a request is with the Java side; pay1 refuses new requests until a result
    /// method resets it.
    /// </summary>
    private bool isPay = false;

    //vivo游戏中心的
    private System.Action<int> register_order_cb = null;//注册vivo游戏中心的购买成功回调
    private bool hasOrder = false;//购买成功了，还未执行回调
    private int hasOrderId = 0;//为了获取hasOrder，对应10,20
    private int curid = 0;//为了通知vivo当前订单号，对应0,1,2
    
    private void Awake()
    {
        print("==Awake==");
        print(_instance);
        // Only the first instance is kept; any later copy destroys its own GameObject.
        if(_instance == null){
            _instance = this;
        }else{
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);

        // orderCrash sets this flag. Replaying orderSuccess here with the last id saved by pay
        // restores an order whose result was lost when the app quit.
        if(PlayerPrefs.GetInt("isorderCrash")==1){//如果上一次的订单成功了，但是程序退出了
            PlayerPrefs.SetInt("isorderCrash",0);
            _instance.orderSuccess(PlayerPrefs.GetInt("cur_orderid",0).ToString());//把最后一次订单回调一下
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        int i = PlayerPrefs.GetInt("pay_noad");//查看是否已经购买了去广告
        print("===haspaynoad=="+i);
        if(i==1){
            _instance.hideRemoveAdBt();//如果购买了就把自己隐藏
        }
        if(ADManager._instance.isGuoNei){
            _instance.hideRemoveAdBt();//如果是国内的就把自己隐藏
        }
        // The child path Canvas/PayTest must exist, or Find returns null and reading .gameObject
        // throws.
        _instance.payobj = transform.Find("Canvas").Find("PayTest").gameObject;
        payobj = transform.Find("Canvas").Find("PayTest").gameObject;
    }

    //游戏开始1s后调用
    public void showRemoveAdBt(){//显示去广告按钮
        if(PlayerPrefs.GetInt("pay_noad")==1){
            _instance.adbtn.SetActive(false);
        }else{
            _instance.adbtn.SetActive(true);
        }
    }
    public void hideRemoveAdBt(){//隐藏去广告按钮
        _instance.adbtn.SetActive(false);
    }

    //从ui中调用
    public void click_showpay(){
        _instance.noadtip.SetActive(true);//显示去广告弹框
    }
    public void click_colsepaytip(){
        _instance.noadtip.SetActive(false);//隐藏去广告弹框
    }
    public void clickbtn_noad(){//点击播放按钮
        // Id 0 at price 2.99 is the remove-ads product, which orderSuccess also handles under id
        // 0.
        _instance.pay(0,2.99f,"Remove advertising",()=>{
            
            print(_instance.adbtn);
            print(_instance.adbtn.activeSelf);
            _instance.adbtn.SetActive(false);
            _instance.noadtip.SetActive(false);
            PlayerPrefs.SetInt("pay_noad",1);
            _instance.noadSuccess();
        });
    }
    
    public void pay1(int id,float price,string gooditem,System.Action action1)
    {
        // While a request is pending, a new one is dropped and only a toast in the region's
        // language appears.
        if(_instance.isPay){
            if(ADManager._instance.isGuoNei){
                ADManager._instance.androidToast("在支付过程中，如果长时间没有响应，退出游戏，重新进入查看支付是否成功");
            }else{
                ADManager._instance.androidToast("In the process of payment, if there is no response for a long time, exit the game and re-enter to check whether the payment is successful");
            }
            return;
        }else{
            _instance.paycallback = action1;//注册购买成功后的回调
            isPay = true;
            AndroidJavaClass AJC = new AndroidJavaClass(ADManager._instance.calssl);
            AJC.CallStatic("pay",id,price,gooditem);//id表示是那种购买类型，然后会对应到对应的回调。
        }
    }
    /// <summary>
    /// 支付接口
    /// </summary>
    /// <param name="id">0:去广告 1以后自己定义</param>
    /// <param name="price">商品价格</param>
    /// <param name="gooditem">物品名称</param>
    public void pay(int id,float price,string gooditem,System.Action action1,System.Action payfalsecb=null)
    {
        _instance.paycallbackfalse = payfalsecb;
        _instance.pay1(id,price,gooditem,action1);

        // cur_orderid is written even when pay1 drops the request, and Awake replays this value
        // after a crash.
        PlayerPrefs.SetInt("cur_orderid",id);
        print("==orderSuccess=id=" + PlayerPrefs.GetInt("cur_orderid",0));
    }

    public void register_ordercb(System.Action<int> rocb){//这里是注册一个voidcallbck:void(orderid)
        // An order that arrives before anyone registers goes once to the first registrant, and
        // that callback is then not stored.
        if(_instance.hasOrder){//如果已经成功购买了
            rocb(hasOrderId);//就只执行一次
            _instance.hasOrder=false;
        }else{
            _instance.register_order_cb = rocb;
        }
    }
    public void orderCrash(){//提前通知
        PlayerPrefs.SetInt("isorderCrash",1);
    }

    public void orderSuccess(string id){//这个回调用来了购买成功
        // int.Parse throws on non-numeric text, and it does so before isPay is reset.
        int id_i = int.Parse(id);
        hasOrderId = id_i;
        hasOrder = true;
        // Example: id "0" removes ads. Id "2" calls the registered callback with 2, or does
        // nothing if none is registered.
        if(id_i==0){
            _instance.hideRemoveAdBt();
            _instance.noadtip.SetActive(false);
            PlayerPrefs.SetInt("pay_noad", 1);
            _instance.noadSuccess();
        }else{
            if(_instance.register_order_cb!=null){//如果需要执行回调
                _instance.register_order_cb(id_i);
            }
        }
        _instance.isPay=false;
        print("==orderSuccess=id="+id);
    }
    public void noadSuccess(){//通用：购买去广告成功通知
        foreach (KeyValuePair<GameObject,int> kv in _instance.noad_bind_object)
        {
            kv.Key.SetActive(false);
        }
    }
    /// <summary>
    /// 购买成功
    /// </summary>
    /// <param name="id">商品ID</param>
    public void paySuccess(string id)
    {
        _instance.isPay = false;
        ADManager._instance.androidToast("购买成功");
        // If no GameObject named PayManager is in the scene, the success callback is skipped,
        // although isPay has already been cleared.
        if(GameObject.Find("PayManager") == null)
        {
            print("没有找到PayManager");
            return;
        }
        _instance.paycallback();
    }
    /// <summary>
    /// 购买失败
    /// </summary>
    /// <param name="id">商品ID</param>
    public void payFalse(string id)//支付失败，或者取消了支付
    {
        _instance.isPay = false;
        ADManager._instance.androidToast("购买失败");
        print("==payFalse==");
        // The failure callback is optional; pay passes null when none is given.
        if(_instance.paycallbackfalse!=null){
            _instance.paycallbackfalse();
        }
    }
}
