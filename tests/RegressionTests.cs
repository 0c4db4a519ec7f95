/*
 * Pins down single behaviours of the game and editor scripts. Each test builds its own engine or
 * temporary project and checks one observable result: a log line, a saved pref, a timer count, a
 * shown panel, a spawned object, a sprite or a rewritten file.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Faults fixed in the scripts, each test failing with the fault back in place; cleanData and the automatic interstitial among them.</summary>
public class RegressionTests
{
    [Fact]
    public void AutomaticInterstitialFollowsHasInsertSecondsTimeOutsideChina()
    {
        foreach (string locale in new[] { "EN", "CN" })
        {
            Host.Start("LOCALE_AREA=" + locale);
            // Set after boot; the log is cleared at 2 seconds, so only the timer's interstitial,
            // due at 5 seconds, counts in the next 4.5: EN expects one, CN none.
            ADManager._instance.hasInsert_Seconds_time = 5;
            Host.Play("wait 2");
            Engine.log.Clear();
            Host.Play("wait 4.5");
            Assert.Equal(locale == "EN", Host.Logged("[android] interstitial ad shown"));
        }
    }

    [Fact]
    public void CleanDataClearsSavedDataInTheKeptADManager()
    {
        Host.Reset(false);
        foreach (int kept in new[] { 0, 2 })
        {
            PlayerPrefs.SetInt("level", 2);
            // Built inactive so cleanData is set before ADManager wakes; the first pass expects
            // level cleared to 0, the second, once one ADManager is kept, expects level left at 2.
            GameObject go = new GameObject("ADManager");
            go.SetActive(false);
            go.AddComponent<ADManager>().cleanData = true;
            go.SetActive(true);
            Assert.Equal(kept, PlayerPrefs.GetInt("level"));
        }
    }

    [Fact]
    public void SetTimeOutFiresEveryTimerDueInTheSameFrame()
    {
        int fired = 0;
        Host.Start();
        // Both timers are due at 0.1 seconds and fire in one 0.2-second frame: 1 + 10 = 11.
        ADManager._instance.setTimeOut(() => fired++, 0.1f);
        ADManager._instance.setTimeOut(() => fired += 10, 0.1f);
        Engine.Frame(0.2f);
        Assert.Equal(11, fired);
    }

    [Fact]
    public void ContainerEndingWithExactlyTheTargetWins()
    {
        Host.Start();
        // With the target set to 24, a drop ending on exactly that count is expected to show
        // CompletePanel within 4 seconds.
        FillTriger.instance.n = 24;
        Host.Play("drop");
        Host.Play("wait 4");
        Assert.True(Host.Shown("CompletePanel"));
    }

    [Fact]
    public void MultiplicatorSpawnsTheLastPrefabToo()
    {
        Host.Start();
        Host.Play("drop");
        Assert.Contains(Engine.objects, o => o.name == "BigBall(Clone)");
    }

    [Fact]
    public void ChineseArtOutsideTheLastFolderIsSwappedIn()
    {
        Host.Start("LANGUAGE_TYPE=1");
        // Assert.Same requires the very sprite stored under "next", not merely an equal one.
        Assert.Same(LanguageManager._instance.ht["next"], GameObject.Find("NextArt").GetComponent<Image>().sprite);
    }

    [Fact]
    public void OnlyTheApplicationIdentifierGetsThePackageName()
    {
        using (TempDir temp = new TempDir())
        {
            Directory.CreateDirectory("proj");
            Directory.SetCurrentDirectory("proj");
            string settings = temp.dir + "/proj\\ProjectSettings\\ProjectSettings.asset";
            string[] lines = { "  scriptingBackend:", "    Android: 1", "  applicationIdentifier:", "    Android: com.old.game", "  managedStrippingLevel:", "    Android: 1" };
            File.WriteAllLines(settings, lines);
            new AndroidMainfestScript().init_pkg_value1("New", "NewCo", "com.new.game");
            // Only the Android line under applicationIdentifier may change; the Android lines
            // under scriptingBackend and managedStrippingLevel must stay.
            lines[3] = "    Android: com.new.game";
            Assert.Equal(lines, File.ReadAllLines(settings));
        }
    }
}
