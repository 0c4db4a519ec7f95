// The engine's part with Unity absent: loads scene 0 of Scenes.cs, runs frames of 0.02 s and turns
// the commands read from standard input into the player's input, button clicks and physics. After
// each command it prints what the scripts logged (repeats collapsed, as the console's Collapse does)
// and the HUD.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Length of every simulated frame in seconds; Engine.Run(0.1f, Step) therefore runs five
    /// frames, since its loop stops once t passes 0.1 minus half a step.
    /// </summary>
    const float Step = 0.02f;

    public static void Main(string[] args)
    {
        // Any argument equal to "demo" makes scene 0 build the Demo object instead of MainMenu.
        Scenes.Register(args.Contains("demo"));
        Engine.Load(0);
        // Five frames run before the first report, so the loaded behaviours get Start and Update
        // and any message sent while loading is delivered.
        Engine.Run(0.1f, Step);
        Hud();
        string line;
        // Input ends at end of stream or at a line that is "quit" after trimming. Blank lines are
        // skipped without an echo, which also keeps Command from getting a line with no words.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim() == "") continue;
            Console.WriteLine("> " + line);
            Command(line);
            Hud();
        }
    }

    /// <summary>Runs one command and the frames after it.</summary>
    public static void Command(string line)
    {
        // Words are split on single spaces with empty entries dropped, so w[0] exists only for a
        // line with some non-space text; Command itself does not check for this.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            // Runs the given seconds, read with a dot as decimal point, and returns before the
            // trailing 0.1 s; "wait 1" runs 50 frames.
            case "wait":
                Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture), Step);
                return;
            case "tap":
            case "rclick":
                // The button is held for exactly one frame, so GetMouseButtonDown and
                // GetMouseButton are both true in that frame. It is released before the trailing
                // frames run.
                int button = w[0] == "tap" ? 0 : 1;
                Engine.Mouse(button, true);
                Engine.Frame(Step);
                Engine.Mouse(button, false);
                break;
            case "drag":
                // Presses at the horizontal centre, a quarter up the screen, with one still frame
                // so SteeringWheel records lastX. It then moves a fifth of the distance per frame:
                // "drag 100" moves 20 per frame and, with speed 1, turns the wheel by -100 degrees
                // in all.
                Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 4, 0);
                Engine.Mouse(0, true);
                Engine.Frame(Step);
                for (int i = 0; i < 5; i++)
                {
                    Input.mousePosition.x += float.Parse(w[1], CultureInfo.InvariantCulture) / 5;
                    Engine.Frame(Step);
                }
                Engine.Mouse(0, false);
                break;
            case "key":
                // Key names match case-insensitively, and an unknown name throws. Frame clears the
                // key at its end, so only the first of the trailing frames sees it.
                Engine.Key(Enum.Parse<KeyCode>(w[1], true));
                break;
            case "drop":
                Drop();
                break;
            case "click":
                GameObject go = GameObject.Find(w[1]);
                // A missing object is reported. Otherwise the method gets w[3] as a string, which
                // Engine.Call converts to the method's parameter type, or null when there is no
                // fourth word.
                if (!go) Console.WriteLine("no active object " + w[1]);
                else if (!Engine.Send(go, w[2], w.Length > 3 ? w[3] : null)) Console.WriteLine(w[1] + " has no " + w[2]);
                break;
            case "type":
                // Validators need no frames, so this returns without running any.
                Console.WriteLine("text: " + Type(w[1], string.Join(" ", w.Skip(2))));
                return;
            case "texts":
                LanguageManager._instance.printTextArrr = true;
                // Creates the folder E: that the dump path names. Where there are no drive
                // letters, this is a relative folder in the current directory, and the printed
                // full path shows which one was used.
                Directory.CreateDirectory("E:");
                FileManager.addRootText(GameObject.Find("Canvas"));
                FileManager.partText(GameObject.Find("Canvas"));
                Console.WriteLine("dump: " + Path.GetFullPath("E:/languageconfig.txt"));
                return;
            case "manifest":
                Manifest(w.Length > 1 && w[1] == "cn");
                return;
            default:
                Console.WriteLine("unknown command " + w[0]);
                return;
        }
        // Commands that break out of the switch get five more frames, so deferred Android messages
        // and scene loads take effect before the HUD is printed.
        Engine.Run(0.1f, Step);
    }

    /// <summary>The physics: every ball in play passes each gate in order, a frame between gates, then lands in the container and stays on the plane.</summary>
    static void Drop()
    {
        FillTriger fill = FillTriger.instance;
        // Balls already parented to the container have landed and are left out.
        var balls = Engine.objects.Where(o => o.CompareTag("Ball") && o.activeInHierarchy && o.transform.parent != fill.transform).ToList();
        // Gates are taken in Engine.objects order, which in the level scenes puts the
        // Multiplicator before the Subtraction.
        var gates = Engine.objects.Where(o => o.GetComponent<Multiplicator>() != null || o.GetComponent<Subtraction>() != null).ToList();
        foreach (GameObject gate in gates)
        {
            // Objects created while this gate handles its balls are appended to Engine.objects.
            // Those past this count that are tagged Ball join the list for the later gates and the
            // container, but not for this gate.
            int before = Engine.objects.Count;
            // Destroyed balls are skipped, and so is a gate that is inactive or has its collider
            // disabled.
            foreach (GameObject ball in balls)
                if (ball && gate.activeInHierarchy && gate.GetComponent<Collider>().enabled)
                    Engine.Send(gate, "OnTriggerEnter", ball.GetComponent<Collider>());
            balls = balls.Concat(Engine.objects.Skip(before).Where(o => o.CompareTag("Ball"))).ToList();
            // One frame between gates lets queued destroys and other work caused by this gate run
            // before the next one.
            Engine.Frame(Step);
        }
        // Balls destroyed on the way test false and are skipped.
        foreach (GameObject ball in balls.Where(b => b))
        {
            Engine.Send(fill.gameObject, "OnTriggerEnter", ball.GetComponent<Collider>());
            // The Plane list is copied before the loop, so each ball gets OnTriggerStay from every
            // plane present at that moment.
            foreach (Plane plane in Engine.objects.Select(o => o.GetComponent<Plane>()).Where(p => p != null).ToList())
                Engine.Send(plane.gameObject, "OnTriggerStay", ball.GetComponent<Collider>());
        }
    }

    /// <summary>An input field with that validator: each character goes through Validate, and the text it ends with is returned.</summary>
    public static string Type(string validator, string typed)
    {
        // "phone" selects the phone-number validator; any other name selects the digit validator.
        TMP_InputValidator v = validator == "phone" ? new TMP_PhoneNumberValidator() : (TMP_InputValidator)new TMP_DigitValidator();
        string text = "";
        int caret = 0;
        foreach (char ch in typed)
        {
            string before = text;
            int pos = caret;
            char c = v.Validate(ref text, ref pos, ch);
            // A returned '\0' rejects the character, and the caret stays where it was, whatever
            // Validate did to pos.
            if (c == '\0') continue;
            // A validator that moves the caret on without writing the character has it inserted there.
            if (text == before && pos > caret) text = text.Insert(caret, c.ToString());
            // The next character is validated at the position this one left.
            caret = pos;
        }
        return text;
    }

    /// <summary>
    /// Fills the AndroidMainfestScript values from either the chinese_ fields or the plain ones. It
    /// then reports whether each target file exists under the current directory; that report comes
    /// from File.Exists alone.
    /// </summary>
    static void Manifest(bool cn)
    {
        AndroidMainfestScript s = AndroidMainfestScript.getInstance();
        if (cn)
        {
            s.init_pkg_value(s.chinese_packageName, s.chinese_umentKey);
            s.init_pkg_value1(s.chinese_productName, s.companeName, s.chinese_packageName);
        }
        else
        {
            s.init_pkg_value(s.packageName, s.umentKey);
            s.init_pkg_value1(s.productName, s.companeName, s.packageName);
        }
        foreach (string f in new[] { "\\Assets\\Plugins\\Android\\AndroidManifest.xml", "\\ProjectSettings\\ProjectSettings.asset" })
            Console.WriteLine((File.Exists(Environment.CurrentDirectory + f) ? "rewrote " : "not found: ") + Environment.CurrentDirectory + f);
    }

    static void Hud()
    {
        // GroupBy keeps first-appearance order, so a line logged three times prints once with "
        // x3". The log is then cleared, so each report shows only what came since the previous
        // one.
        foreach (var g in Engine.log.GroupBy(l => l)) Console.WriteLine(g.Count() > 1 ? g.Key + "  x" + g.Count() : g.Key);
        Engine.log.Clear();
        InGameUI ui = InGameUI.instance;
        Demo demo = Engine.objects.Select(o => o.GetComponent<Demo>()).FirstOrDefault(d => d != null);
        if (ui)
        {
            // For a rotation about Z alone, q.z is sin(θ/2) and q.w is cos(θ/2), so 2·atan2 gives
            // θ: turning by -100 degrees prints -100. Results lie in (-360, 360].
            Quaternion q = SteeringWheel.instance.transform.rotation;
            Console.WriteLine("[" + ui.levelNumber.text + "] heads " + ui.headCount.text + ", score " + ui.ballScore.text + ui.finalBalScore.text
                + ", wheel " + Math.Round(2 * Math.Atan2(q.z, q.w) * 180 / Math.PI) + " deg");
            // Only active Text components under the canvas that holds InGameUI are listed.
            Console.WriteLine("texts: " + string.Join(" | ", ui.transform.parent.GetComponentsInChildren<UnityEngine.UI.Text>(false).Select(t => t.text)));
        }
        else if (demo)
            Console.WriteLine("[demo] goods " + demo.goodnum.text);
        // Destroyed objects test false as keys and are dropped along with inactive ones.
        Console.WriteLine("shown: " + string.Join(" ", Scenes.hud.Where(kv => kv.Key && kv.Key.activeInHierarchy).Select(kv => kv.Value)));
    }
}
