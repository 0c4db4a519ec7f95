/*
 * Plays the example's scenes through Host and checks the saved level, the HUD, input, the gates
 * that add and remove balls, and the container's win or loss. It also checks the buttons, the
 * sound manager kept across loads, and screenshots. Host.Play commands such as "drop", "drag 90",
 * "rclick" and "key G" drive play. Results come from Engine.sceneIndex, PlayerPrefs, component
 * fields, Host.Logged and Host.Shown.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The game, played on the example's scenes.</summary>
public class GameTests
{
    [Fact]
    public void StartShowsAnInterstitialAndLoadsTheSavedLevel()
    {
        Host.Start();
        Assert.Equal(1, Engine.sceneIndex);
        Host.Play("wait 1");
        Assert.True(Host.Logged("[android] interstitial ad shown"));

        // A level saved between Reset(false) and Boot decides which scene loads.
        Host.Reset(false);
        PlayerPrefs.SetInt("level", 2);
        Host.Boot();
        Assert.Equal(2, Engine.sceneIndex);

        Host.Reset(false);
        PlayerPrefs.SetInt("level", 3);
        Host.Boot();
        // For saved level 3, only some scene from 1 to 3 is required after 0.5 s, not a particular
        // one.
        Host.Play("wait 0.5");
        Assert.InRange(Engine.sceneIndex, 1, 3);
    }

    [Fact]
    public void HudShowsLevelHeadCountAndScore()
    {
        Host.Start();
        InGameUI ui = InGameUI.instance;
        Assert.Equal("关卡1", ui.levelNumber.text);
        Assert.Equal("5", ui.headCount.text);
        Assert.Equal("/20", ui.finalBalScore.text);
        Host.Play("drop");
        // 22 matches the 5 starting balls, plus the 20 that the gate of 4 makes (its ballCount in
        // the gate test), minus the 3 that the subtraction gate removes.
        Assert.Equal("22", ui.headCount.text);
        Assert.Equal("24", ui.ballScore.text);
    }

    [Fact]
    public void TapHidesTheHint()
    {
        Host.Start();
        Assert.True(Host.Shown("Hint"));
        Host.Play("tap");
        Assert.False(Host.Shown("Hint"));
    }

    [Fact]
    public void DragTurnsWheelAndPlayerAndRightClickReloads()
    {
        Host.Start();
        GameManager gm = GameManager.instance;
        Host.Play("drag 90");
        Quaternion wheel = SteeringWheel.instance.transform.rotation;
        // The angle is read as 2·atan2(z, w) in degrees. A -90° turn about Z has z ≈ -0.7071 and w
        // ≈ 0.7071, which gives 2·(-45°), checked to one decimal place.
        Assert.Equal(-90, 2 * Math.Atan2(wheel.z, wheel.w) * 180 / Math.PI, 1);
        Assert.Equal(wheel.z, Player.instance.transform.rotation.z);

        // Right click reloads the same scene: a new GameManager appears while sceneIndex stays 1.
        Host.Play("rclick");
        Assert.NotSame(gm, GameManager.instance);
        Assert.Equal(1, Engine.sceneIndex);
    }

    [Fact]
    public void MultiplicatorSpawnsScaledBallsOncePerBallAndShuts()
    {
        Host.Start();
        Multiplicator gate = Multiplicator.instance;
        Assert.Equal("4", gate.transform.GetChild(1).GetComponent<TextMeshPro>().text);
        Collider ball = GameManager.instance.balls.GetChild(0).GetComponent<Collider>();
        // Sending the same ball twice yields only 4 new balls, so each ball is multiplied once.
        Engine.Send(gate.gameObject, "OnTriggerEnter", ball);
        Engine.Send(gate.gameObject, "OnTriggerEnter", ball);
        Assert.Equal(4, GameManager.instance.newBalList.Count);
        Assert.Equal(0, GameManager.instance.newBalList[0].transform.localScale.x);
        Host.Play("wait 0.6");
        Assert.True(GameManager.instance.newBalList[0].transform.localScale.x >= 1);

        // After the full drop, the gate has made 20 balls and its collider is off.
        Host.Play("drop");
        Assert.Equal(20, gate.ballCount);
        Assert.False(gate.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void SubtractionDestroysBallsAndHidesAtZero()
    {
        Host.Start();
        Subtraction gate = Subtraction.instance;
        Assert.Equal("3", gate.transform.GetChild(1).GetComponent<TextMeshPro>().text);
        Host.Play("drop");
        Assert.Equal(0, gate.n);
        Assert.False(gate.gameObject.activeSelf);
        Assert.Equal(22, GameManager.instance.count);
    }

    [Fact]
    public void ContainerDecidesWinInLevelOneAndLossInLevelTwo()
    {
        Host.Start();
        Host.Play("drop");
        Assert.Equal(24, FillTriger.instance.transform.childCount);
        Assert.True(Host.Shown("Heap"));
        Assert.True(Host.Logged("sound: ballTouch") && Host.Logged("effect: FillEffect") && Host.Logged("ball plane triger"));
        Assert.Equal(1, FinalBall.instance.balls);
        // Completion comes after more than 3 s but by 3.5 s, with the header already hidden at 3
        // s.
        Host.Play("wait 3");
        Assert.False(Host.Shown("Header"));
        Assert.False(Host.Shown("CompletePanel"));
        Host.Play("wait 0.5");
        Assert.True(Host.Shown("CompletePanel") && Host.Shown("HeapBall"));
        Assert.True(Host.Logged("effect: CompleteParticle(Clone)") && Host.Logged("sound: levelComplete"));

        // Level 2 loses: 1.5 s after its drop the failed panel shows and the completion panel does
        // not.
        Host.Play("click InGameUI OnNextButtonPress");
        Host.Play("drop");
        Host.Play("wait 1.5");
        Assert.True(Host.Shown("FailedPanel"));
        Assert.False(Host.Shown("CompletePanel"));
        Assert.True(Host.Logged("sound: levelFail"));
    }

    [Fact]
    public void NextRetryAndInterstitialButtons()
    {
        Host.Start();
        // Next moves both the loaded scene and the saved level to 2; Retry reloads level 2 without
        // changing either.
        Host.Play("click InGameUI OnNextButtonPress");
        Assert.Equal(2, Engine.sceneIndex);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Host.Play("click InGameUI OnRetryButtonPress");
        Assert.Equal(2, Engine.sceneIndex);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Host.Play("wait 2.5");

        Engine.log.Clear();
        Host.Play("click InGameUI ys");
        Assert.True(Host.Logged("[android] interstitial ad shown"));
        GameObject menu = new GameObject("Menu");
        menu.SetActive(false);
        Host.Play("wait 1.1");
        Engine.log.Clear();
        // Engine.Call runs ys by name on a MainMenu whose object is inactive, and it still shows
        // an interstitial.
        Engine.Call(menu.AddComponent<MainMenu>(), "ys");
        Assert.True(Host.Logged("[android] interstitial ad shown"));

        Host.Play("click InGameUI BallParticle");
        Assert.True(Host.Logged("effect: BallParticle(Clone)"));
        GameObject effect = Engine.objects.Last(o => o.name == "BallParticle(Clone)");
        Assert.Equal(FillTriger.instance.transform.GetChild(1).position, effect.transform.position);

        PlayerPrefs.SetInt("level", 3);
        Host.Play("click InGameUI OnNextButtonPress");
        Host.Play("wait 0.5");
        Assert.InRange(Engine.sceneIndex, 1, 3);
    }

    [Fact]
    public void SoundManagerPersistsAndASecondCopyRemovesItself()
    {
        Host.Start();
        SoundManager first = SoundManager.instance;
        Host.Play("click InGameUI OnNextButtonPress");
        Assert.Same(first, SoundManager.instance);
        GameObject copy = UnityEngine.Object.Instantiate(first.gameObject);
        Host.Play("wait 0.1");
        // Assert.True(copy) uses Object's bool conversion, so the copied object still exists; only
        // its SoundManager was removed, and the instance stays the first one.
        Assert.True(copy);
        Assert.Null(copy.GetComponent<SoundManager>());
        Assert.Same(first, SoundManager.instance);
    }

    [Fact]
    public void KeysSaveNumberedScreenshots()
    {
        using (new TempDir())
        {
            Host.Start();
            Host.Play("key G");
            Host.Play("key H");
            Assert.True(File.Exists("Balls_ScreenShot-720X1280-0.png"));
            byte[] head = File.ReadAllBytes("Balls_HIGH_ScreenShot-720X1280-1.png").Take(24).ToArray();
            // Bytes 18 and 19 are the low half of the big-endian width, which follows the 8-byte
            // signature and the IHDR length and type. 3600 = 720 × 5, so H captures at super size
            // 5 even though the name says 720X1280.
            Assert.Equal(3600, (head[18] << 8) | head[19]);
            // One counter numbers both kinds of shot, 0 then 1, and ends at 2.
            Assert.Equal(2, PlayerPrefs.GetInt("number"));
        }
    }
}
