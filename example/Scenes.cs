// The engine's part: the build scenes and prefabs that the scripts expect, built in code in place of
// Unity's scene files. Scene 0 "Main" holds the persistent managers; "1", "2", "3" are levels.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene indices follow registration order: 0 is Main, and 1 to 3 are the levels.
/// </summary>
public static class Scenes
{
    /// <summary>The objects whose visibility the HUD reports, with the name it gives them.</summary>
    public static Dictionary<GameObject, string> hud = new Dictionary<GameObject, string>();

    /// <summary>Registers the build scenes; with demo, scene 0 holds the Demo object in place of MainMenu.</summary>
    public static void Register(bool demo)
    {
        // Register adds scenes to Engine without removing any, so a second call needs Engine.Reset
        // first, or the scenes are appended again after the existing ones. The HUD map is cleared
        // here in either case.
        hud.Clear();
        // Resources is rooted at the folder the program runs from.
        Resources.root = AppContext.BaseDirectory;
        // The builders run only when Engine.Load calls them. Refresh is held off until the whole
        // scene exists, so no Awake sees a half-built scene.
        Engine.AddScene("Main", () => MainScene(demo));
        // Level 1 ends with 24 in the container against 20 (won), level 2 with 6 against 10 (lost).
        Engine.AddScene("1", () => Level(5, 4, 3, 20));
        // Arguments are start balls, multiplier, subtraction and target, in that order.
        Engine.AddScene("2", () => Level(3, 2, 5, 10));
        Engine.AddScene("3", () => Level(4, 3, 2, 12));
    }

    /// <summary>
    /// Every named scene object is made here: it is parented, its active flag is set and, when
    /// shown is given, it is entered in hud under that name.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string shown = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        if (shown != null) hud[go] = shown;
        return go;
    }

    /// <summary>
    /// Each component gets a GameObject of its own.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true, string shown = null) where T : Component, new()
    {
        return Obj(name, parent, active, shown).AddComponent<T>();
    }

    static void MainScene(bool demo)
    {
        ADManager ad = Add<ADManager>("ADManager");
        // Only LOCALE_AREA=CN gives the CN area; unset or any other value gives EN.
        ad.Locale_area = Environment.GetEnvironmentVariable("LOCALE_AREA") == "CN" ? ADManager.gnhw.CN : ADManager.gnhw.EN;
        // Each manager's canvas is a child of the manager's object, so it goes wherever the
        // manager goes.
        GameObject canvas = Obj("Canvas", ad.gameObject);
        Obj("Image", canvas, true, "Logo");
        GameObject test = Obj("ADTest", canvas);
        Obj("InsertTest", test, false);
        // Made without Obj, so it can get a RectTransform to carry its 720 by 100 rect. It is
        // always active and is not in hud.
        GameObject banner = new GameObject("bannerTest", typeof(RectTransform));
        banner.transform.parent = test.transform;
        ((RectTransform)banner.transform).rect = new Rect(0, 0, 720, 100);
        Obj("videoTest", test, false);
        Obj("gameCenterDialog", test, false);

        PayManager pay = Add<PayManager>("PayManager");
        canvas = Obj("Canvas", pay.gameObject);
        Obj("PayTest", canvas, false);
        // The pay button and tip are registered in hud, so the report shows when they become
        // visible or hidden.
        pay.adbtn = Obj("RemoveAdsButton", canvas, true, "RemoveAds");
        pay.noadtip = Obj("NoAdsTip", canvas, false, "NoAdsTip");

        // The shared font is a named Font with no content.
        Add<LanguageManager>("LanguageManager").font = new Font { name = "SharedFont" };
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound._AS = sound.gameObject.AddComponent<AudioSource>();
        // The clips are empty and are told apart only by name.
        sound.levelComplete = new AudioClip { name = "levelComplete" };
        sound.levelFail = new AudioClip { name = "levelFail" };
        sound.ballCreate = new AudioClip { name = "ballCreate" };
        sound.ballTouch = new AudioClip { name = "ballTouch" };
        sound.multSound = new AudioClip { name = "multSound" };
        sound.loseBall = new AudioClip { name = "loseBall" };
        // Only one of MainMenu and Demo is built; Demo's GoodNum text feeds the "[demo] goods"
        // report line.
        if (!demo)
        {
            Add<MainMenu>("MainMenu");
            return;
        }
        Demo d = Add<Demo>("Demo");
        d.goodnum = Add<Text>("GoodNum", d.gameObject);
        d.menu = Obj("Menu", d.gameObject, true, "Menu");
    }

    /// <summary>
    /// The "Ball" tag is what Drop selects, and the Collider is what it passes to the triggers;
    /// scale is 1 for a plain ball and 1.5 for BigBall.
    /// </summary>
    static GameObject Ball(string name, GameObject parent, float size)
    {
        GameObject ball = Obj(name, parent);
        ball.tag = "Ball";
        ball.transform.localScale = new Vector3(size, size, size);
        ball.AddComponent<Collider>();
        return ball;
    }

    /// <summary>
    /// Gates are root objects placed at height y. Each has a Collider, which Drop requires to be
    /// enabled, a "Gate" child and a TextMeshPro label.
    /// </summary>
    static T Gate<T>(string name, float y) where T : Component, new()
    {
        T gate = Add<T>(name);
        gate.transform.position = new Vector3(0, y, 0);
        gate.gameObject.AddComponent<Collider>();
        Obj("Gate", gate.gameObject);
        Add<TextMeshPro>("Label", gate.gameObject);
        return gate;
    }

    /// <summary>
    /// The effect is taken out of the scene at once, so it never runs and serves only as a prefab.
    /// </summary>
    static ParticleSystem Effect(string name)
    {
        return Engine.Prefab(new GameObject(name)).AddComponent<ParticleSystem>();
    }

    static void Level(int balls, int multiply, int subtract, int target)
    {
        Add<Cam>("Camera").transform.position = new Vector3(0, 5, -10);
        Add<Player>("Player");
        Add<SteeringWheel>("SteeringWheel");
        Add<TakeScreenShot>("ScreenShot");

        GameManager gm = Add<GameManager>("GameManager");
        Obj("Hint", gm.gameObject, true, "Hint");
        gm.balls = Obj("Balls", gm.gameObject).transform;
        // The start balls are active children of Balls, in play from the first frame.
        for (int i = 0; i < balls; i++) Ball("Ball", gm.balls.gameObject, 1);
        // Both prefabs are taken out of the scene, so Drop never picks them up; ballList index 0
        // is the plain ball and index 1 the big one.
        gm.ballList.Add(Engine.Prefab(Ball("Ball", null, 1)));
        gm.ballList.Add(Engine.Prefab(Ball("BigBall", null, 1.5f)));
        gm.balNum = target;
        // The Multiplicator is built first, so Drop passes balls through it before the
        // Subtraction; in level 1, five balls meet a multiplier of 4, then a subtraction of 3.
        Gate<Multiplicator>("Multiplicator", 8).n = multiply;
        Gate<Subtraction>("Subtraction", 4).n = subtract;

        // The container carries FillTriger and FinalBall on one object with a Collider, and Drop
        // sends each surviving ball to it.
        FillTriger fill = Add<FillTriger>("Container");
        fill.gameObject.AddComponent<FinalBall>();
        fill.gameObject.AddComponent<Collider>();
        // The heap and its three balls start hidden, and hud reports when the heap shows.
        GameObject heap = Obj("Heap", fill.gameObject, false, "Heap");
        for (int i = 0; i < 3; i++) Obj("HeapBall", heap, false);
        fill.ballFillEffect = Add<ParticleSystem>("FillEffect", fill.gameObject);
        fill.whiteShadingObject = Obj("WhiteShading", null, false);
        // Drop sends OnTriggerStay to this Plane for every ball after the container.
        Add<Plane>("Plane").gameObject.AddComponent<Collider>();

        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<TranslateObject>();
        // InGameUI sits under the canvas, which is the parent Hud lists active texts from.
        InGameUI ui = Add<InGameUI>("InGameUI", canvas);
        ui.header = Obj("Header", canvas, true, "Header");
        ui.levelNumber = Add<TextMeshProUGUI>("LevelNumber", ui.header);
        ui.headCount = Add<TextMeshProUGUI>("HeadCount", ui.header);
        ui.ballScore = Add<TextMeshProUGUI>("BallScore", ui.header);
        // BallScore starts at "0".
        ui.ballScore.text = "0";
        ui.finalBalScore = Add<TextMeshProUGUI>("FinalBalScore", ui.header);
        ui.help = Obj("Help", canvas, true, "Help");
        // Both end panels start inactive with their button children, so hud shows Next or Retry
        // only once a panel is activated.
        ui.levelCompletePanel = Obj("CompletePanel", canvas, false, "CompletePanel");
        ui.levelCompletePanel.AddComponent<BindPayBtnActive>();
        Obj("Next", ui.levelCompletePanel, true, "Next");
        ui.levelFailedPanel = Obj("FailedPanel", canvas, false, "FailedPanel");
        ui.levelFailedPanel.AddComponent<InertEnable>();
        ui.failText = Add<TextMeshProUGUI>("FailText", ui.levelFailedPanel);
        Obj("Retry", ui.levelFailedPanel, true, "Retry");
        Text killed = Add<Text>("Killed", ui.levelFailedPanel);
        killed.text = "KILLED";
        killed.gameObject.AddComponent<TranslateObject_enable>();
        // Both effects are prefabs, outside the scene.
        ui.levelCompletedParticle = Effect("CompleteParticle").gameObject;
        ui.ballParticle = Effect("BallParticle").gameObject;

        Add<MoreScript>("More", canvas, true, "More");
        Add<YszcScripte>("Privacy", canvas, true, "Privacy");
        Add<noads_pay>("NoAds", canvas, true, "NoAds");
        Add<bingOtherNoadBtn>("NoAdsBadge", canvas, true, "NoAdsBadge");
        Add<ADGGType>("RewardButton", canvas, true, "Reward");
        // Two objects with opposite Chinese_show types, so the report shows which language's items
        // are visible.
        Add<Chinese_show>("ChineseOnly", canvas, true, "ChineseOnly").chinaShow = Chinese_show.showType.chinese_show;
        Add<Chinese_show>("EnglishOnly", canvas, true, "EnglishOnly").chinaShow = Chinese_show.showType.english_show;
        guoneishow guonei = Add<guoneishow>("Guonei", canvas, true, "Guonei");
        // Loading is a sibling of Guonei on the canvas, not its child, and it starts hidden.
        guonei.loading = Obj("Loading", canvas, false, "Loading");
        guonei.loading.AddComponent<loadingEnable>();

        Text title = Add<Text>("Title", canvas);
        title.text = "Ball Gates";
        // The title's ItemTransalte carries a second title string beside the English one.
        title.gameObject.AddComponent<ItemTransalte>().transstr = "小球闯关";
        // Three texts, each named after the word it shows.
        foreach (string s in new[] { "PAUSE", "LEVEL UP", "Complete" }) Add<Text>(s, canvas).text = s;
        Add<Image>("NextArt", canvas).sprite = new Sprite { name = "next", textureRect = new Rect(0, 0, 64, 32) };
        Button start = Add<Button>("StartButton", canvas);
        // SpriteSwap is set with only a highlighted sprite, 120 by 40.
        start.transition = Selectable.Transition.SpriteSwap;
        start.spriteState = new SpriteState { highlightedSprite = new Sprite { name = "btn", textureRect = new Rect(0, 0, 120, 40) } };
    }
}
