// Stand-in for the Android ad and payment layer the scripts reach through AndroidJavaClass: the
// activity com.game.common.UnityMainActivity and com.unity3d.player.UnityPlayer. It shows no ads and
// takes no money: it prints what the player would see and answers through UnitySendMessage.
// Settings, read from the environment at each call: GGTYPE (ad policy, default 1), LANGUAGE_TYPE
// (device language: 0 English, the default; 1 Chinese), AD_VIDEO (complete, the default; close; fail).
using System;
using System.Reflection;
using com.unity3d.player;
using UnityEngine;

namespace UnityEngine
{
    /// <summary>Stand-in for Unity's bridge to a Java object: calls the stand-in's member by name.</summary>
    public class AndroidJavaObject : IDisposable
    {
        internal Type type;
        internal object instance;
        internal AndroidJavaObject(object instance) { this.instance = instance; type = instance == null ? null : instance.GetType(); }
        public T Call<T>(string methodName, params object[] args) { return (T)Run(methodName, args); }
        internal object Run(string methodName, object[] args)
        {
            try { return type.GetMethod(methodName).Invoke(instance, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null) { type = typeof(AndroidJavaClass).Assembly.GetType(className, true); }
        public void CallStatic(string methodName, params object[] args) { Run(methodName, args); }
        public T GetStatic<T>(string fieldName)
        {
            object v = type.GetField(fieldName).GetValue(null);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(v) : (T)v;
        }
    }
}

namespace com.game.common
{
    public class UnityMainActivity
    {
        /// <summary>How the billing answers a pay call: unpaid, payFalse(id).</summary>
        public static Action<int> payAnswer = Unpaid;
        internal static void Unpaid(int id) { UnityPlayer.UnitySendMessage("PayManager", "payFalse", id.ToString()); }

        static string Setting(string name, string otherwise) { return Environment.GetEnvironmentVariable(name) ?? otherwise; }
        static void Show(string what) { Debug.Log("[android] " + what); }

        public int getGGtype() { return int.Parse(Setting("GGTYPE", "1")); }
        public int getLanguageType() { return int.Parse(Setting("LANGUAGE_TYPE", "0")); }
        public static void showBanner() { Show("banner ad shown"); }
        public static void showInsert() { Show("interstitial ad shown"); }
        public static void more() { Show("more games page opened"); }
        public static void yszc() { Show("privacy policy opened"); }
        public static void androidToast(string str) { Show("toast: " + str); }
        public static void showVideo()
        {
            string how = Setting("AD_VIDEO", "complete");
            Show("rewarded video (" + how + ")");
            if (how == "fail")
            {
                UnityPlayer.UnitySendMessage("ADManager", "onVideoFailed", "");
                return;
            }
            UnityPlayer.UnitySendMessage("ADManager", "onVideoShow", "");
            UnityPlayer.UnitySendMessage("ADManager", how == "close" ? "onVideoClose" : "onVideoComplete", "");
        }
        public static void pay(int id, float price, string name)
        {
            Show("pay " + id + ": " + name + " " + price);
            payAnswer(id);
        }
        public static void exitGame()
        {
            Show("exit dialog");
            UnityPlayer.UnitySendMessage("ADManager", "unityExitGame", "");
        }
        public static void enterVivoGameCenter()
        {
            Show("game center opened");
            UnityPlayer.UnitySendMessage("ADManager", "enterVivoGameCenterSucccess", "");
        }
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static com.game.common.UnityMainActivity currentActivity = new com.game.common.UnityMainActivity();
        /// <summary>Delivered to the named active object's method on the next frame.</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message) { Engine.SendLater(objectName, methodName, message); }
    }
}
