/*
 * Collects the UI strings under a GameObject into a text file for translation. partText walks
 * every Text in the hierarchy, including inactive ones, and skips numeric strings and strings it
 * has already seen. Each new string is appended through WriteFile, which writes only when
 * LanguageManager exists with printTextArrr set. addRootText deletes the file so that a fresh
 * collection starts empty.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
public class FileManager : MonoBehaviour
{
    public static void addRootText(GameObject gopart)
    {
        string roolpath = "E:/languageconfig.txt";
        if (File.Exists(roolpath))
        {
            File.Delete(roolpath);
        }
    }

    /// <summary>
    /// Keeps the strings seen so far across calls. addRootText does not clear it, so strings seen
    /// before a deletion are not written again.
    /// </summary>
    public static Dictionary<string, string> addht = new Dictionary<string, string>();
    public static void partText(GameObject gopart)
    {
        Transform[] ts = gopart.transform.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < ts.Length; i++)
        {
            Text text = ts[i].GetComponent<Text>();
            if (text)
            {
                string tstr = text.text;
                // A string is added to addht before WriteFile checks printTextArrr, so strings
                // seen while printing is off are still skipped later.
                if (!addht.ContainsKey(tstr) && !IsNumeric(tstr))
                {
                    addht.Add(tstr, "");
                    // Each line is written in the same shape as a LanguageConfig.languageArray
                    // entry, with an empty Chinese slot to fill in; the text is escaped as in a C#
                    // string literal.
                    string totalzifu = "{\"1.0\",\"\",\"" + tstr.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"},";
                    FileManager.WriteFile("E:/languageconfig.txt", totalzifu);
                }
            }
        }
    }
    public static void WriteFile(string Path, string Strings)
    {
        if (!LanguageManager._instance||!LanguageManager._instance.printTextArrr)
        {
            return;
        }
        if (!File.Exists(Path))
        {
            FileStream fs1 = File.Create(Path);
            fs1.Close();
            fs1.Dispose();
        }
        StreamWriter sw = new StreamWriter(Path, true,Encoding.UTF8);
        sw.WriteLine(Strings);
        sw.Close();
        sw.Dispose();
    }
    public static bool IsNumeric(string value)
    {
        // Allows an optional sign, digits, at most one dot, then digits. "12", "-3.5" and the
        // empty string match, so empty Text is skipped, while "1,000" does not match.
        return Regex.IsMatch(value, @"^[+-]?\d*[.]?\d*$");
    }


}
