/*
 * Checks the ad scripts by playing the game. Each test calls Host.Start with optional settings
 * such as LOCALE_AREA=CN, GGTYPE or AD_VIDEO. It then advances play with Host.Play commands and
 * reads results through Engine.log, Host.Logged and Host.Shown. The log is cleared just before an
 * action whose own lines must be checked. Saved values are set between Host.Reset(false) and
 * Host.Boot so the starting scripts read them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>ADManager and the scripts beside it, against the Android stand-in.</summary>
public class AdTests
{
    const string Interstitial = "[android] interstitial ad shown";

    /// <summary>
    /// Records each ADCallback call as "&lt;event&gt; &lt;index&gt;" in arrival order, so one
    /// assertion can check the whole sequence.
    /// </summary>
    class Recorder : ADCallback
    {
        public List<string> calls = new List<string>();
        public void onVideoComplete(int index) { calls.Add("complete " + index); }
        public void onVideoFailed(int index) { calls.Add("failed " + index); }
        public void onVideoClose(int index) { calls.Add("close " + index); }
        public void onVideoShow(int index) { calls.Add("show " + index); }
    }

    [Fact]
    public void AdPolicyFollowsGGTypeAndLocale()
    {
        // Without LOCALE_AREA=CN, a requested GGTYPE of 1 is expected to become ggtype 3, with no
        // Image shown.
        Host.Start("GGTYPE=1");
        Assert.Equal(3, ADManager._instance.ggtype);
        Assert.False(Host.Shown("Image"));

        Host.Start("LOCALE_AREA=CN", "GGTYPE=2");
        Assert.Equal(2, ADManager._instance.ggtype);
        Assert.True(Host.Shown("Image"));
        Host.Play("wait 1.5");
        Assert.True(Host.Logged(Interstitial));
        Engine.log.Clear();
        // Called right after the interstitial above, showInsertB is expected to refuse and log
        // this line instead of showing another.
        ADManager._instance.showInsertB();
        Assert.True(Host.Logged("==插屏间隔未到=="));
        Host.Play("wait 1");
        Assert.False(Host.Shown("Image"));
    }

    [Fact]
    public void BannerAtStartAndEveryFifteenSecondsUnlessOff()
    {
        Host.Start();
        // Counting exact lines rather than just finding one shows that a second banner arrives
        // after 15 s.
        Assert.Equal(1, Engine.log.Count(l => l == "[android] banner ad shown"));
        Host.Play("wait 15");
        Assert.Equal(2, Engine.log.Count(l => l == "[android] banner ad shown"));

        Host.Start("LOCALE_AREA=CN", "GGTYPE=0");
        Host.Play("wait 15");
        Assert.False(Host.Logged("banner ad shown"));

        // pay_noad is saved before Boot, so the scripts start with it set and no banner is logged.
        Host.Reset(false);
        PlayerPrefs.SetInt("pay_noad", 1);
        Host.Boot();
        Assert.False(Host.Logged("banner ad shown"));
    }

    [Fact]
    public void InterstitialWaitsASecondAndIsSkippedWhenOffOrCoolingDown()
    {
        Host.Start();
        Host.Play("wait 2");
        ADManager ad = ADManager._instance;
        Engine.log.Clear();
        ad.showInsert();
        // The ad is absent at 0.9 s but present at 1.1 s, so showInsert waits about a second
        // before showing.
        Host.Play("wait 0.9");
        Assert.False(Host.Logged(Interstitial));
        Host.Play("wait 0.2");
        Assert.True(Host.Logged(Interstitial));
        ad.showInsertB();
        Assert.True(Host.Logged("==插屏间隔未到=="));

        Host.Play("wait 1.1");
        Engine.log.Clear();
        // pay_noad is set only for the first call and ggtype is zeroed only for the second, so
        // each refusal logs its own line.
        PlayerPrefs.SetInt("pay_noad", 1);
        ad.showInsertB();
        PlayerPrefs.SetInt("pay_noad", 0);
        ad.ggtype = 0;
        ad.showInsertB();
        Assert.True(Host.Logged("==haspaynoad==") && Host.Logged("==ggtype == 0=="));
        Assert.False(Host.Logged(Interstitial));
    }

    [Fact]
    public void RewardedVideoGrantsOnlyWhenWatched()
    {
        int rewards = 0, fails = 0;
        Host.Start();
        ADManager._instance.showVideo(() => rewards++, () => fails++);
        Host.Play("wait 0.1");
        Assert.Equal(1, rewards);
        Assert.True(Host.Logged("toast: Reward for success"));

        // With AD_VIDEO=close, the second delegate runs and no reward is given, so rewards stays
        // at 1.
        Host.Start("AD_VIDEO=close");
        ADManager._instance.showVideo(() => rewards++, () => fails++);
        Host.Play("wait 0.1");
        Assert.Equal(1, rewards);
        Assert.Equal(1, fails);
        Assert.True(Host.Logged("toast: No reward for not watching full video"));
        // Each form of showVideo drops the other form's receiver.
        Recorder closed = new Recorder();
        ADManager._instance.showVideo(closed, 5);
        Host.Play("wait 0.1");
        Assert.Equal(new[] { "show 5", "close 5" }, closed.calls);
        // fails staying at 1 shows that the earlier lambda form got nothing from this close.
        Assert.Equal(1, fails);
        ADManager._instance.showVideo(() => rewards++, () => fails++);
        Host.Play("wait 0.1");
        Assert.Equal(2, closed.calls.Count);

        Host.Start("AD_VIDEO=fail", "LOCALE_AREA=CN");
        Recorder failed = new Recorder();
        ADManager._instance.showVideo(failed, 7);
        Host.Play("wait 0.1");
        Assert.Equal(new[] { "failed 7" }, failed.calls);
        Assert.True(Host.Logged("toast: 暂时无广告"));

        // With GGTYPE=0 in CN, completion is reported at once, before any wait, and no video is
        // requested.
        Host.Start("LOCALE_AREA=CN", "GGTYPE=0");
        Recorder free = new Recorder();
        ADManager._instance.showVideo(free, 3);
        Assert.Equal(new[] { "complete 3" }, free.calls);
        Assert.False(Host.Logged("[android] rewarded video"));
    }

    [Fact]
    public void MoreGamesAndPrivacyOnlyInChina()
    {
        Host.Start();
        Assert.False(Host.Shown("More") || Host.Shown("Privacy"));

        Host.Start("LOCALE_AREA=CN");
        // Both commands call clickMore and differ only in the object clicked, yet each must
        // produce its own log line.
        Host.Play("click More clickMore");
        Host.Play("click Privacy clickMore");
        Assert.True(Host.Logged("[android] more games page opened") && Host.Logged("[android] privacy policy opened"));
    }

    [Fact]
    public void ExitRequestsInterstitialAndRunsTheRegisteredCallback()
    {
        bool exited = false;
        Host.Start();
        Host.Play("wait 2");
        ADManager._instance.reigstExitCb(() => exited = true);
        Engine.log.Clear();
        // Within 1.1 s, exitGame must log an exit dialog and an interstitial and run the callback
        // registered through reigstExitCb.
        ADManager._instance.exitGame();
        Host.Play("wait 1.1");
        Assert.True(exited);
        Assert.True(Host.Logged("[android] exit dialog") && Host.Logged(Interstitial));
    }

    [Fact]
    public void GameCenterRunsItsCallbackWhenEntered()
    {
        bool entered = false;
        Host.Start();
        // The callback runs within the next 0.1 s, not during the call itself.
        ADManager._instance.enterVivoGameCenter(() => entered = true);
        Assert.False(entered);
        Host.Play("wait 0.1");
        Assert.True(entered);
    }

    [Fact]
    public void SetTimeOutRunsOnceAfterItsTime()
    {
        int fired = 0;
        Host.Start();
        ADManager._instance.setTimeOut(() => fired++, 0.5f);
        Host.Play("wait 0.4");
        Assert.Equal(0, fired);
        // At 1.4 s in total it has still run only once.
        Host.Play("wait 1");
        Assert.Equal(1, fired);
    }

    [Fact]
    public void ADGGTypeHidesWhenAdsOffAndInertEnableCountsEnables()
    {
        Host.Start("LOCALE_AREA=CN", "GGTYPE=0");
        Assert.False(Host.Shown("RewardButton"));

        Host.Start();
        Assert.True(Host.Shown("RewardButton"));
        // Sets InertEnable's private static intime to 0 by reflection so that the enable count
        // below starts from a known value.
        typeof(InertEnable).GetField("intime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        ADManager._instance.startAdtime = 1;
        Host.Play("wait 2");
        Engine.log.Clear();
        GameObject panel = InGameUI.instance.levelFailedPanel;
        // The first enabling of the failed panel shows no interstitial; the second, after
        // disabling it, shows one within 1.1 s.
        panel.SetActive(true);
        Host.Play("wait 1.1");
        Assert.False(Host.Logged(Interstitial));
        panel.SetActive(false);
        panel.SetActive(true);
        Host.Play("wait 1.1");
        Assert.True(Host.Logged(Interstitial));
    }
}
