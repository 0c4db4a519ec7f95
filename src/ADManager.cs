/*
 * Keeps one persistent ad manager that sends requests to the Android class named by calssl and
 * turns the native results into game callbacks. Awake keeps the first instance and sets the region
 * flag. Start then reads the ad strategy, sets the interstitial cooldown, finds the test UI under
 * Canvas and asks for a banner. Update uses unscaled time to refresh the banner, show timed
 * interstitials overseas, run down the cooldown and fire the one-shot timers added by setTimeOut.
 * The reward requests store either an Action pair or an ADCallback with an index, which the public
 * onVideo methods later notify.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.iOS;

public class ADManager : MonoBehaviour
{
    [HideInInspector]
    public string calssl = "com.game.common.UnityMainActivity";//包名路径
    /// <summary>
    /// Maps each pending callback to its remaining seconds; Update counts these down and removes
    /// each entry once it has run.
    /// </summary>
    Dictionary<Action,float> times=new Dictionary<Action, float>();
	//插屏展示策略，1：非游戏界面60秒一次，2 非游戏界面20秒一次   3：完成一局游戏后弹出
	[Tooltip("广告策略，海外版会自动设置固定3")]
    public int ggtype = 0;
	[Tooltip("勾选每次都会清除数据，单次清除可选择菜单里的SDKTool,清除")]
	public bool cleanData = false;
	[Tooltip("是否开启自动弹插屏")]
    public bool hasInsert_Seconds = true;
    [Tooltip("自动弹插屏的间隔设置秒")]
    public int hasInsert_Seconds_time = 30;
	[HideInInspector]
    public int startAdtime = 0;
	[Tooltip("国家地区，cn：国内，en：海外")]
    public gnhw Locale_area= gnhw.EN;
	[HideInInspector]
	public bool isGuoNei =false;
    public enum gnhw
    {
        EN,
        CN
    }

    /// <summary>
    /// Banner is re-requested every 15 seconds of unscaled time, whatever the strategy value,
    /// though showBanner itself filters.
    /// </summary>
    float bannertimejg = 15f;
    float inserttime = 20f;
    public static ADManager _instance;

	private Action action=null;
	private Action falsecb=null;
	/// <summary>
	/// insertTimeCount is the remaining interstitial cooldown in seconds, and insertTimeLimit is
	/// the value it restarts from after each shown interstitial.
	/// </summary>
	float insertTimeCount;
	int insertTimeLimit;
	GameObject logoimg;
    private void Awake()
    {
        print("===awake==");
        // Only the first instance is kept, and it clears the saved data when cleanData is ticked.
        // Later copies destroy their GameObject but still run the rest of Awake for that frame.
        if (_instance == null)
        {
            _instance = this;
            if (cleanData)
            {
                PlayerPrefs.DeleteAll();
            }
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        // isGuoNei must be set here, before Start, because getGGType reads it to decide whether to
        // override the native value.
        if (Locale_area == gnhw.EN)
        {
            isGuoNei = false;
        }else if(Locale_area == gnhw.CN)
        {
            isGuoNei = true;
        }
    }
	float bjgcount=0;
	float insertcount=0;
	GameObject insertobj;
	GameObject banerobj;
	GameObject videoobj;
	GameObject entergameCenter;
    Action acbb;
    float timet;
    void Start()
    {
        print("===Start==");

        // Overseas builds always end up with 3 here, because getGGType replaces whatever the
        // activity returned.
        ggtype = getGGType();//获取广告策略
        // Strategy 1 gives a 60 s cooldown, 2 gives 20 s and 3 gives 1 s; any other value leaves
        // the limit at 0, so there is no cooldown.
        if (ggtype == 1)
        {
            insertTimeLimit = 60;
        }else if(ggtype == 2)
        {
			insertTimeLimit = 20;
		}else if(ggtype == 3)
        {
			insertTimeLimit = 1;//每一局完成游戏后最短间隔1s
		}

        // These child paths must exist under this object, or Find returns null and Start stops
        // with an exception.
        logoimg = transform.Find("Canvas").Find("Image").gameObject;
		insertobj = transform.Find("Canvas").Find("ADTest").Find("InsertTest").gameObject;
		banerobj = transform.Find("Canvas").Find("ADTest").Find("bannerTest").gameObject;
		videoobj = transform.Find("Canvas").Find("ADTest").Find("videoTest").gameObject;
		entergameCenter = transform.Find("Canvas").Find("ADTest").Find("gameCenterDialog").gameObject;

		// Sets the banner placeholder's y position to half its rect height, e.g. a height of 100
		// puts it at y 50.
		float bannerH = banerobj.GetComponent<RectTransform>().rect.height;
		banerobj.transform.position = new Vector3(banerobj.transform.position.x, bannerH / 2f, banerobj.transform.position.z);
        if (isGuoNei)
        {
            logoimg.SetActive(true);
            Invoke("logo",2.5f);
        }
        else
        {
            logoimg.SetActive(false);
        }
        showBanner();
    }
    /// <summary>
    /// A delegate can be pending only once; Dictionary.Add throws if the same Action is added again
    /// before it has fired.
    /// </summary>
    public void setTimeOut(Action acb, float time)
    {   times.Add(acb, time);  }
    void logo()
    {
        logoimg.SetActive(false);
    }
	void Update()
    {   
     
		// Unscaled time keeps the cooldown and the timers running while Time.timeScale is 0.
		if (insertTimeCount > 0) insertTimeCount -= Time.unscaledDeltaTime;  
        bjgcount += Time.unscaledDeltaTime;
        if (bjgcount >= bannertimejg)
        {
            bjgcount = 0;
            showBanner();
        }
        if (!isGuoNei)
        {
            if (hasInsert_Seconds)
            {
                insertcount += Time.unscaledDeltaTime;
                if (insertcount >= hasInsert_Seconds_time)
                {
                    insertcount = 0;
                    showInsert();
                }
            }
        }
        // Keys are copied first so entries can be removed inside the loop; each callback runs
        // before its entry is removed.
        List<Action> keys =new List<Action>(times.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            times[keys[i]] -= Time.unscaledDeltaTime;
            if (times[keys[i]] <= 0)
            {
                keys[i]();
                times.Remove(keys[i]);
            }
        }
	}
    Action evgcsuccb=null;
    /// <summary>
    /// Stores the callback that enterVivoGameCenterSucccess runs when it is called back.
    /// </summary>
    public void enterVivoGameCenter(Action succcb)
    {
        evgcsuccb = succcb;
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("enterVivoGameCenter");
    }
    public void enterVivoGameCenterSucccess()
    {
        if (evgcsuccb != null)
        {
            evgcsuccb();
        }
    }
    public void showInsert()
	{
        // Every call schedules its own showInsertB after one second; when several land together,
        // the cooldown lets only the first one through.
        Invoke("showInsertB",1f);
	}
    public void showInsertB()
    {
		//移除广告 暂时跳过
		if (PlayerPrefs.GetInt("pay_noad") == 1) { 
            print("==haspaynoad==");
            return;
        }
		//0 表示关闭广告
		if (ggtype == 0)
        {
			print("==ggtype == 0==");
			return;
        }
        if (insertTimeCount > 0) {
			print("==插屏间隔未到=="+ insertTimeCount);
            return;
        }
		// The cooldown restarts before the native call, so with strategy 2 the next interstitial
		// can come no sooner than 20 s later.
		insertTimeCount = insertTimeLimit;
        print("==showInsert==");
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showInsert");
    }

    public void showBanner()
    {
		if (ggtype == 0) { 
            print("==ggtype=0=");
            return; 
        }
        //移除广告 暂时跳过
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            return;
        }
        print("==showBanner==");
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showBanner");
        jc.Dispose();

    }

    /// <summary>
    /// Index-based request: it clears the Action pair so that only the ADCallback hears the result.
    /// With strategy 0 or the pay_noad flag, the reward is granted at once through onVideoComplete.
    /// </summary>
    public void showVideo(ADCallback adc,int index)
    {
        action = null;
        falsecb = null;
        print("==showVideo==");
        ADIndex = index;
        adcallback = adc;

        if (ggtype == 0)
        {
            print("==ggtype=0=");
            onVideoComplete();
            return;
        }
        //移除广告 暂时跳过
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            onVideoComplete();
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showVideo");
    }
    public void yizc()
    {
		print("==yszc==");
		AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("yszc");
    }
    public void more()
    {
		print("==more==");
		AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("more");
    }

    /// <summary>
    /// Action-based request: it clears adcallback, so the two overloads never notify together;
    /// falsecb runs on failure or close.
    /// </summary>
    public void showVideo(Action action1,Action falsecb=null)
    {
        action = action1;
        this.falsecb = falsecb;
        adcallback = null;
        if (ggtype == 0)
        {
            onVideoComplete();
            return;
        }
        //移除广告 暂时跳过
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            onVideoComplete();
            return;
        }
        print("==showVideo==");
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showVideo");
    }
    Action exitcb=null;
    public void unityExitGame()
    {
        print("==unityExitGame==");
        if(exitcb!=null)
        {
            exitcb();
        }
    }
    public void reigstExitCb(Action ecb)
    {
        exitcb = ecb;
    }
    /// <summary>
    /// The interstitial request is delayed by one second, while the native exit call is made at
    /// once.
    /// </summary>
    public void exitGame()
    {
        showInsert();
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("exitGame");
    }

    public int getGGType()
    {
        // Reads the strategy from the current activity's getGGtype and stores it in the field as
        // well as returning it.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ggtype=jo.Call<int>("getGGtype");
            }
        }
        if (!isGuoNei)
        {
            ggtype = 3;
        }
        print("==ggtype==" + ggtype);
        return ggtype;
    }

    public void androidToast(string str)
    {
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("androidToast",  str);
    }


    ADCallback adcallback = null;
    int ADIndex = 0;
    int lianxfailedtime;
    /// <summary>
    /// Grants the reward: the Action pair has priority over the ADCallback, then a toast in the
    /// region's language is shown. It returns early when no object named ADManager is found in the
    /// scene.
    /// </summary>
    public void onVideoComplete()
    {
        if (GameObject.Find("ADManager") == null)
        {
            print("ADManager");
            return;
        }
       
        print("==onVideoComplete==");
		if (action != null) {
            action.Invoke();
        } else if (adcallback != null) {
            adcallback.onVideoComplete(ADIndex);
        }
        if (isGuoNei)
        {
            androidToast("成功获得奖励");
        }
        else
        {
            androidToast("Reward for success");
        }
		   
    }
    /// <summary>
    /// Failure and close both notify the ADCallback and run falsecb; a completed video never runs
    /// falsecb.
    /// </summary>
    public void onVideoFailed()
    {
		print("==onVideoFailed==");
		if (adcallback != null)
            adcallback.onVideoFailed(ADIndex);
        if (falsecb != null)
            falsecb();
        if (isGuoNei)
        {
            androidToast("暂时无广告");
        }
        else
        {
            androidToast("No advertising for the time being");
        }
    }
    public void onVideoClose()
    {
		print("==onVideoClose==");
		if (adcallback != null)
            adcallback.onVideoClose(ADIndex);
        if (falsecb != null)
            falsecb();
        if (isGuoNei)
        {
            androidToast("未观看完整视频无法获得奖励");
        }
        else
        {
            androidToast("No reward for not watching full video");
        }
    }
    public void onVideoShow()
    {
		print("==onVideoShow==");
		if (adcallback != null)
            adcallback.onVideoShow(ADIndex);
        if (isGuoNei)
        {
            androidToast("观看完整视频可获得奖励");
        }
        else
        {
            androidToast("Watch the full video for a reward");
        }
    }
}
