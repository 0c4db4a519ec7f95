/*
 * Checks the language scripts through the running example: each test boots a fresh engine with
 * LANGUAGE_TYPE=1 for a Chinese device, then again with no setting, and reads texts, fonts,
 * sprites and which objects are visible. Host.Start clears the settings, so the second boot keeps
 * nothing from the first.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The scripts that translate or show objects by the device language.</summary>
public class LanguageTests
{
    static Text Text(string name) { return GameObject.Find(name).GetComponent<Text>(); }

    [Fact]
    public void ItemTransalteUsesItsOwnTextOnAChineseDevice()
    {
        Host.Start("LANGUAGE_TYPE=1");
        Assert.Equal("小球闯关", Text("Title").text);
        Assert.Equal("SharedFont", Text("Title").font.name);

        Host.Start();
        Assert.Equal("Ball Gates", Text("Title").text);
    }

    [Fact]
    public void TranslateObjectAtStartAndTranslateObjectEnableOnEnable()
    {
        Host.Start("LANGUAGE_TYPE=1");
        Assert.Equal("暂停", Text("PAUSE").text);
        Assert.Equal("btn_120_40", GameObject.Find("StartButton").GetComponent<Button>().spriteState.highlightedSprite.name);
        Text killed = InGameUI.instance.levelFailedPanel.transform.Find("Killed").GetComponent<Text>();
        Assert.Equal("击败", killed.text);
        // The text is overwritten so the Chinese text seen after enabling the panel can only come
        // from the enable handler, not from the translation done at Start.
        killed.text = "LEVEL UP";
        InGameUI.instance.levelFailedPanel.SetActive(true);
        Assert.Equal("升级", killed.text);
    }

    [Fact]
    public void ChineseShowGuoneishowAndLoadingFollowTheLanguage()
    {
        // The private static hasshow flag outlives Host.Start, so it is cleared by reflection
        // before the boot that expects Guonei to show.
        typeof(guoneishow).GetField("hasshow", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Host.Start("LANGUAGE_TYPE=1");
        Assert.True(Host.Shown("ChineseOnly") && Host.Shown("Guonei") && Host.Shown("Loading"));
        Assert.False(Host.Shown("EnglishOnly"));
        // Loading is expected gone after 2.1 seconds, and pressing next must not bring it back.
        Host.Play("wait 2.1");
        Assert.False(Host.Shown("Loading"));
        Host.Play("click InGameUI OnNextButtonPress");
        Assert.False(Host.Shown("Loading"));

        Host.Start();
        Assert.True(Host.Shown("EnglishOnly"));
        Assert.False(Host.Shown("ChineseOnly") || Host.Shown("Guonei") || Host.Shown("Loading"));
    }
}
