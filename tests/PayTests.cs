/*
 * Drives PayManager and the objects tied to the pay_noad flag. Requests go out through
 * UnityMainActivity, whose payAnswer delegate sends the answer back by UnitySendMessage, and
 * PlayerPrefs carries the purchase and pending-order state across boots. Each test reads the
 * outcome from visible objects, saved prefs and Engine.log lines starting with "[android]".
 */
using System.Collections.Generic;
using com.game.common;
using com.unity3d.player;
using UnityEngine;
using Xunit;

/// <summary>PayManager, the remove-ads objects and the Demo scene.</summary>
public class PayTests
{
    /// <summary>Switches the billing stand-in to paid: it answers paySuccess(id).</summary>
    static void Paid()
    {
        // Sends each pay request straight back to the PayManager object's paySuccess with the id
        // as text; before this is set, the tests below see purchases fail.
        UnityMainActivity.payAnswer = id => UnityPlayer.UnitySendMessage("PayManager", "paySuccess", id.ToString());
    }

    [Fact]
    public void RemoveAdsButtonFollowsPurchaseLocaleAndBoundPanel()
    {
        // A CN locale hides the button, and so does pay_noad=1 saved between Reset and Boot, so
        // the scene wakes with it.
        Host.Start("LOCALE_AREA=CN");
        Assert.False(Host.Shown("RemoveAdsButton"));
        Host.Reset(false);
        PlayerPrefs.SetInt("pay_noad", 1);
        Host.Boot();
        Assert.False(Host.Shown("RemoveAdsButton"));

        Host.Start();
        Assert.True(Host.Shown("RemoveAdsButton"));
        // Hiding the level-complete panel is expected to hide the button with it, and showing the
        // panel brings it back.
        GameObject panel = InGameUI.instance.levelCompletePanel;
        panel.SetActive(true);
        panel.SetActive(false);
        Assert.False(Host.Shown("RemoveAdsButton"));
        panel.SetActive(true);
        Assert.True(Host.Shown("RemoveAdsButton"));
        Host.Play("click PayManager click_showpay");
        Assert.True(Host.Shown("NoAdsTip"));
        Host.Play("click PayManager click_colsepaytip");
        Assert.False(Host.Shown("NoAdsTip"));
    }

    [Fact]
    public void UnpaidPurchaseKeepsAdsAndPaidOneHidesEveryRemoveAdsObject()
    {
        int failed = 0;
        Host.Start();
        // Only the fail callback is counted; the request goes out once NoAds' Pay button is
        // clicked.
        PayManager._instance.pay(0, 2.99f, "Remove advertising", () => { }, () => failed++);
        Host.Play("wait 0.1");
        Host.Play("click NoAds Pay");
        Assert.Equal(1, failed);
        // One failed purchase is expected to log the failure toast twice.
        Assert.Equal(2, Engine.log.FindAll(l => l == "[android] toast: 购买失败").Count);
        Assert.Equal(0, PlayerPrefs.GetInt("pay_noad"));
        Assert.True(Host.Shown("RemoveAdsButton") && Host.Shown("NoAds"));

        Paid();
        Host.Play("click PayManager click_showpay");
        // With Paid set, buying through clickbtn_noad saves pay_noad=1 and all four remove-ads
        // objects are expected hidden.
        Host.Play("click PayManager clickbtn_noad");
        Assert.Equal(1, PlayerPrefs.GetInt("pay_noad"));
        foreach (string name in new[] { "RemoveAdsButton", "NoAdsTip", "NoAds", "NoAdsBadge" })
            Assert.False(Host.Shown(name), name);
    }

    [Fact]
    public void OrdersReachTheirCallbackAndACrashedOrderIsReplayed()
    {
        List<int> orders = new List<int>();
        Host.Start();
        PayManager pm = PayManager._instance;
        // Order 2 arrives before any callback, is held, and reaches the first callback registered.
        // After the second registration, order 3 is expected exactly once, so [2, 3] and not [2,
        // 3, 3].
        pm.orderSuccess("2");
        pm.register_ordercb(id => orders.Add(id));
        Assert.Equal(new[] { 2 }, orders);
        pm.register_ordercb(id => orders.Add(id));
        pm.orderSuccess("3");
        Assert.Equal(new[] { 2, 3 }, orders);
        // Order 0 acts as the remove-ads order: it saves pay_noad and hides the button.
        pm.orderSuccess("0");
        Assert.Equal(1, PlayerPrefs.GetInt("pay_noad"));
        Assert.False(Host.Shown("RemoveAdsButton"));

        // A second pay while one is pending sends no request: one "[android] pay" line plus a
        // toast.
        pm.pay(1, 1, "coins", () => { });
        pm.pay(1, 1, "coins", () => { });
        Assert.Single(Engine.log.FindAll(l => l.StartsWith("[android] pay")));
        Assert.True(Host.Logged("toast: In the process of payment"));

        // After orderCrash, with cur_orderid 0 and pay_noad cleared, the next boot is expected to
        // replay order 0 and reset isorderCrash.
        pm.orderCrash();
        PlayerPrefs.SetInt("cur_orderid", 0);
        PlayerPrefs.SetInt("pay_noad", 0);
        Host.Boot();
        Assert.Equal(0, PlayerPrefs.GetInt("isorderCrash"));
        Assert.Equal(1, PlayerPrefs.GetInt("pay_noad"));
    }

    [Fact]
    public void DemoButtonsReachAdsAndPayments()
    {
        // demo=true registers the Demo scene; gooditme is saved between Reset and Boot so the
        // counter reads 3 at start.
        Host.Reset(true);
        PlayerPrefs.SetInt("gooditme", 3);
        Host.Boot();
        Demo demo = GameObject.Find("Demo").GetComponent<Demo>();
        Assert.Equal("3", demo.goodnum.text);
        // The menu is expected hidden at 2 seconds and shown by 4.
        Host.Play("wait 2");
        Assert.False(Host.Shown("Menu"));
        Host.Play("wait 2");
        Assert.True(Host.Shown("Menu"));

        Host.Play("click Demo showVideo");
        // After showVideo and an unpaid pay 1 the count is 4; a paid pay 1 and then orderSuccess 2
        // bring it to 6.
        Host.Play("click Demo pay 1");
        Assert.Equal("4", demo.goodnum.text);
        Paid();
        Host.Play("click Demo pay 1");
        Host.Play("click PayManager orderSuccess 2");
        Assert.Equal("6", demo.goodnum.text);

        foreach (string button in new[] { "showBanner", "more", "yszc", "exitgame", "enterGameCenter", "showInsert" })
            Host.Play("click Demo " + button);
        Host.Play("wait 1");
        foreach (string seen in new[] { "banner ad shown", "more games page opened", "privacy policy opened", "exit dialog", "获得奖励", "interstitial ad shown" })
            Assert.True(Host.Logged(seen), seen);
    }
}
