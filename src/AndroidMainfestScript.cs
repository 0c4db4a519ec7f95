/*
 * Rewrites Android build settings directly on disk, one line at a time. init_pkg_value edits
 * Assets/Plugins/Android/AndroidManifest.xml through ReplaceValue and replace, and init_pkg_value1
 * edits ProjectSettings/ProjectSettings.asset through ReplaceValue1. The public fields are read
 * from AndroidMainfestConfig once, when getInstance first creates the shared instance. Both paths
 * are built from the current directory with backslash separators.
 */
using UnityEngine;
using System.IO;
using System;
using System.Text.RegularExpressions;
using UnityEngine.UI;
 
public class AndroidMainfestScript
{
    private static AndroidMainfestScript _instance;
    public static AndroidMainfestScript getInstance()
    {
        if (_instance == null)
        {
            _instance = new AndroidMainfestScript();
        }
        return _instance;
    }
 
    public void Start()
    {
    }

    public bool islandscape = AndroidMainfestConfig.islandscape;
    public string companeName = AndroidMainfestConfig.companeName;
    public string productName = AndroidMainfestConfig.productName;
    public string packageName = AndroidMainfestConfig.packageName;
    public string umentKey = AndroidMainfestConfig.umentKey;

    public string chinese_productName = AndroidMainfestConfig.chinese_productName;
    public string chinese_packageName = AndroidMainfestConfig.chinese_packageName;
    public string chinese_umentKey = AndroidMainfestConfig.chinese_umentKey;


    string fpath = System.Environment.CurrentDirectory + "\\" + "Assets" + "\\" + "Plugins" + "\\" + "Android" + "\\AndroidManifest.xml";
    string fpath1 = System.Environment.CurrentDirectory + "\\" + "ProjectSettings\\ProjectSettings.asset";
    public void init_pkg_value(string packageName, string umentKey)
    {
        // On each line that contains the marker, the text between the first android:value=" after
        // the marker and the next quote is replaced, so the marker has to come before the value on
        // that line.
        ReplaceValue(fpath, "Package_Name", "android:value=\"", "\"", packageName);
        ReplaceValue(fpath, "UMENG_APPKEY", "android:value=\"", "\"", umentKey);
        if (islandscape)
        {
            // The prefix here is a bare quote, so the first quoted value after
            // android:screenOrientation is replaced; for example ="portrait" becomes ="landscape".
            ReplaceValue(fpath, "android:screenOrientation", "\"", "\"", "landscape");
        }
        else
        {
            ReplaceValue(fpath, "android:screenOrientation", "\"", "\"", "portrait");
        }

    }
    public void init_pkg_value1(string gamename, string company, string pacakagename)
    {
        
        ReplaceValue1(fpath1, "companyName", ": ", company);
        ReplaceValue1(fpath1, "productName", ": ", gamename);
        // The four leading spaces and the colon narrow the match to the indented Android entry,
        // and ReplaceValue1 also requires the previous line to mention applicationIdentifier.
        ReplaceValue1(fpath1, "    Android:", ": ", pacakagename);
        ReplaceValue1(fpath1, "bundleVersion", ": ", "1.0");
        ReplaceValue1(fpath1, "AndroidBundleVersionCode", ": ", "1");
    }
    /// <summary>
    /// Every matching line is replaced, not just the first. The whole file is rewritten even when
    /// nothing matched, and a missing file is skipped without any message.
    /// </summary>
    public void ReplaceValue(string fpath, string bjStr, string bfStr, string afStr, string rpconent)
    {
        MonoBehaviour.print(rpconent);
        if (File.Exists(fpath))
        {
            string[] strArr = File.ReadAllLines(fpath);
            for (int i = 0; i < strArr.Length; i++)
            {
                if (strArr[i].Contains(bjStr))
                {
                    strArr[i] = replace(strArr[i], bjStr, bfStr, afStr, rpconent);
                }
            }
            File.WriteAllLines(fpath, strArr);
        }
    }

    public void ReplaceValue1(string fpath, string bjStr, string fgf, string rpconent)
    {
        MonoBehaviour.print(rpconent);
        string previousLine = "";
        if (File.Exists(fpath))
        {
            string[] strArr = File.ReadAllLines(fpath);
            for (int i = 0; i < strArr.Length; i++)
            {
                if (strArr[i].Contains(bjStr))
                {
                    // fgf is treated as a regex pattern. With ": ", the line "  companyName: Old"
                    // gives ["  companyName", "Old"], and arry[1] is the old value.
                    string[] arry = Regex.Split(strArr[i], fgf, RegexOptions.IgnoreCase);
                    if (arry.Length > 1)
                    {
                        // The Android entry is replaced only when the previous line mentions
                        // applicationIdentifier, so only the identifier inside that block is rewritten.
                        if (arry[0].Equals("    Android") && previousLine.Contains("applicationIdentifier"))
                        {
                         
                            strArr[i] = strArr[i].Replace(arry[1], rpconent);
                        }
                        else if (!bjStr.Equals("    Android:"))
                        {
                            // Other keys are rewritten on any non-empty line that contains them.
                            // The Android marker never takes this branch.
                            if (strArr[i] != "")
                            {
                                strArr[i] = strArr[i].Replace(arry[1], rpconent);
                            }
                        }
                           
                    }
                }
                // The line is stored after any replacement, and the next iteration reads it for
                // the applicationIdentifier check.
                previousLine = strArr[i];
            }
            File.WriteAllLines(fpath, strArr);
        }
    }
    /// <summary>
    /// Splits the line at the first bjStr, then at the first bfStr after it, then at the first
    /// afStr after that, and puts rpconent in the middle. For example, "&lt;m n=\"K\"
    /// v=\"abc\"/&gt;" with bjStr K, bfStr v=\" and afStr \" keeps "&lt;m n=\"K\" v=\"", swaps abc
    /// for the new value, and keeps "\"/&gt;".
    /// </summary>
    public string replace(string totalStr, string bjStr, string bfStr, string afStr, string rpconent)
    {
        int firstindex = totalStr.IndexOf(bjStr);

        string zh = totalStr.Substring(0, firstindex);

        string fstr = totalStr.Substring(firstindex, totalStr.Length - firstindex);

        int bfindex = fstr.IndexOf(bfStr);
        string bfStr1 = fstr.Substring(0, bfindex + bfStr.Length);
        string fstr1 = fstr.Substring((bfindex + bfStr.Length), (fstr.Length - (bfindex + bfStr.Length)));

        int afindex = fstr1.IndexOf(afStr);
        string esr = fstr1.Substring(afindex, fstr1.Length - afindex);

        return zh + bfStr1 + rpconent + esr;
    }
}
