/*
 * Exercises the editor helpers, the input validators and the language lookup outside a running
 * scene. Each test gets a fresh engine and its own temporary working directory, restored and
 * deleted in Dispose. Parallel runs are turned off for the assembly because tests share the
 * process's current directory, environment variables and static fields. Language builds a
 * LanguageManager inactive so its settings are in place before it wakes, and Canvas builds a root
 * holding one Text per string.
 */
using System;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The editor helpers, the validators and the language lookup.</summary>
public class ToolTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test gets a new temp directory as its working
    /// directory.
    /// </summary>
    TempDir temp = new TempDir();

    public ToolTests() { Host.Reset(false); }

    public void Dispose() { temp.Dispose(); }

    /// <summary>A LanguageManager woken on a device with languageType, in a build authored in Chinese when isChinese.</summary>
    static LanguageManager Language(string languageType, bool isChinese = false)
    {
        // Set before the object is activated, so the manager sees this device language when it
        // wakes.
        Environment.SetEnvironmentVariable("LANGUAGE_TYPE", languageType);
        GameObject go = new GameObject("LanguageManager");
        // Kept inactive until isChinese is assigned.
        go.SetActive(false);
        LanguageManager manager = go.AddComponent<LanguageManager>();
        manager.isChinese = isChinese;
        go.SetActive(true);
        return manager;
    }

    static GameObject Canvas(params string[] texts)
    {
        GameObject canvas = new GameObject("Canvas");
        foreach (string s in texts)
        {
            Text t = new GameObject(s).AddComponent<Text>();
            t.text = s;
            // Each Text is named after its own string and parented in order, so GetChild(i) holds
            // the i-th string.
            t.transform.parent = canvas.transform;
        }
        return canvas;
    }

    [Fact]
    public void FileManagerDumpsNewTextsOnlyWhilePrintTextArrrIsSet()
    {
        // A stale dump is planted: addRootText(null) is expected to delete it, and partText must
        // write nothing while printTextArrr is unset.
        Directory.CreateDirectory("E:");
        File.WriteAllText("E:/languageconfig.txt", "old dump");
        LanguageManager lm = Language("0");
        FileManager.addRootText(null);
        Assert.False(File.Exists("E:/languageconfig.txt"));

        FileManager.partText(Canvas("Not printed"));
        Assert.False(File.Exists("E:/languageconfig.txt"));

        lm.printTextArrr = true;
        // Of the four texts, the repeated "Dump me" and the number "42" are expected left out,
        // while the inactive "Hidden one" is still dumped, each as {"1.0","",text},.
        GameObject canvas = Canvas("Dump me", "42", "Dump me", "Hidden one");
        canvas.transform.GetChild(3).gameObject.SetActive(false);
        FileManager.partText(canvas);
        Assert.Equal(new[] { "{\"1.0\",\"\",\"Dump me\"},", "{\"1.0\",\"\",\"Hidden one\"}," }, File.ReadAllLines("E:/languageconfig.txt"));
    }

    [Fact]
    public void AndroidMainfestScriptRewritesManifestAndProjectSettings()
    {
        Directory.CreateDirectory("proj");
        Directory.SetCurrentDirectory("proj");
        // The script joins its paths with backslashes, which name files beside the working directory here.
        string manifest = temp.dir + "/proj\\Assets\\Plugins\\Android\\AndroidManifest.xml";
        string settings = temp.dir + "/proj\\ProjectSettings\\ProjectSettings.asset";
        File.WriteAllLines(manifest, new[] { "<meta-data android:name=\"Package_Name\" android:value=\"old.pkg\"/>",
            "<meta-data android:name=\"UMENG_APPKEY\" android:value=\"oldkey\"/>", "<activity android:screenOrientation=\"landscape\">" });
        File.WriteAllLines(settings, new[] { "  companyName: OldCo", "  productName: Old", "  applicationIdentifier:",
            "    Android: com.old.game", "  bundleVersion: 2.3", "  AndroidBundleVersionCode: 7" });

        AndroidMainfestScript script = new AndroidMainfestScript();
        // The first call is expected to rewrite the manifest's package name, app key and
        // orientation; the second, the names and identifier in ProjectSettings, with the version
        // reset to 1.0 and the version code to 1.
        script.init_pkg_value("com.new.game", "newkey");
        script.init_pkg_value1("New", "NewCo", "com.new.game");

        Assert.Equal(new[] { "<meta-data android:name=\"Package_Name\" android:value=\"com.new.game\"/>",
            "<meta-data android:name=\"UMENG_APPKEY\" android:value=\"newkey\"/>", "<activity android:screenOrientation=\"portrait\">" }, File.ReadAllLines(manifest));
        Assert.Equal(new[] { "  companyName: NewCo", "  productName: New", "  applicationIdentifier:",
            "    Android: com.new.game", "  bundleVersion: 1.0", "  AndroidBundleVersionCode: 1" }, File.ReadAllLines(settings));
    }

    [Fact]
    public void ValidatorsKeepDigitsAndFormatPhoneNumbers()
    {
        string text = "";
        int pos = 0;
        TMP_DigitValidator digits = new TMP_DigitValidator();
        // pos moves from 0 to 1 for '7' and stays there for the rejected 'x'.
        Assert.Equal('7', digits.Validate(ref text, ref pos, '7'));
        Assert.Equal('\0', digits.Validate(ref text, ref pos, 'x'));
        Assert.Equal(1, pos);

        TMP_PhoneNumberValidator phone = new TMP_PhoneNumberValidator();
        pos = 0;
        // The 'x' is rejected, and the brackets, space and dash appear in the text as the ten
        // digits arrive.
        foreach (char c in "123x4567890")
            phone.Validate(ref text, ref pos, c);
        Assert.Equal("(123) 456-7890", text);
    }

    [Fact]
    public void LanguageTypeAndTextFollowTheDeviceLanguage()
    {
        // Device code 1 gives type 1 and the Chinese text; a key missing from the table comes back
        // unchanged.
        Language("1");
        Assert.Equal(1, LanguageManager.getLanguageType());
        Assert.Equal("玩家", LanguageManager.getLanguageText("Player"));
        Assert.Equal("Not in the table", LanguageManager.getLanguageText("Not in the table"));

        // Codes 0 and 99 map to type 2, and 10 to type 4; none of them translate "Player".
        foreach (int[] codeAndType in new[] { new[] { 0, 2 }, new[] { 10, 4 }, new[] { 99, 2 } })
        {
            Engine.Reset();
            Language(codeAndType[0].ToString());
            Assert.Equal(codeAndType[1], LanguageManager.getLanguageType());
            Assert.Equal("Player", LanguageManager.getLanguageText("Player"));
        }

        // A Chinese-authored build: languages without a column of their own get the English text.
        FieldInfo changeType = typeof(LanguageManager).GetField("changeType", BindingFlags.NonPublic | BindingFlags.Static);
        // The Chinese-authored runs alter the private static changeType; finally sets it back to 2
        // even if an assert fails, so later tests start from that value.
        try
        {
            foreach (string code in new[] { "2", "10" })
            {
                Engine.Reset();
                Language(code, true);
                Assert.Equal("Player", LanguageManager.getLanguageText("玩家"));
            }
        }
        finally
        {
            changeType.SetValue(null, 2);
        }
    }
}
