/*
 * Keeps one persistent instance that reads the device language from the Android activity and
 * caches replacement sprites from four Resources folders. It rewrites the UI under a GameObject:
 * Text goes through the LanguageConfig.languageArray table, and Images and sprite-swap Buttons get
 * cached sprites. changeType is the table column the scene text is written in, which is 2 by
 * default and 1 when isChinese is set. Other components call the static getLanguageType, which
 * reads _instance, so this Awake must have run first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class LanguageManager : MonoBehaviour
{
    public static LanguageManager _instance;

    public bool isChinese = false;

    public Font font;
    public bool printTextArrr = false;
    private static int changeType = 2;
    public int languagType = 1;
    [HideInInspector]
    public Sprite[] spriteArr;

    public Hashtable ht;
    void Awake()
    {
        // Destroy takes effect at the end of the frame, so the rest of Awake still runs for a
        // duplicate, and the duplicate's isChinese can still set the shared static changeType.
        if (_instance == null)
        {
            _instance = this;
        }else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        print("====Awake===000=");
        if (isChinese)
        {
            changeType = 1;
        }
        ht = new Hashtable();
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                 // The current activity must provide a getLanguageType method that returns an int.
                 // getLanguageType below maps that code to a table column.
                 languagType = jo.Call<int>("getLanguageType");
            }
        }

        string[] pathArr = new string[] { "chinese/Textures", "chinese/Textures/LevelIcon", "chinese/UI 2.0", "chinese/UI 2.0/2.0" };
        for (int j = 0; j < pathArr.Length; j++)
        {
            UnityEngine.Object[] oArr = Resources.LoadAll(pathArr[j], typeof(Sprite));
            // The array is recreated per folder, so after the loop it holds only sprites from the
            // last path, while ht gathers sprites from all folders for changeEnglishImage.
            spriteArr = new Sprite[oArr.Length];
            for (int i = 0; i < oArr.Length; i++)
            {
                spriteArr[i] = (Sprite)oArr[i];

                string name = spriteArr[i].name;
                // When folders share a sprite name, the folder listed earlier in pathArr wins.
                if (!ht.ContainsKey(name))
                {
                    ht.Add(name, spriteArr[i]);
                }
            }
        }
    }

    void Update()
    {
       
    }

    /// <summary>
    /// Maps the platform code to a languageArray column: 1→1, 0→2, 2→3, 10→4, 9→5, 3→6, 13→7 and
    /// 8→8. Any other code falls back to 2.
    /// </summary>
    public static int getLanguageType()
    {
        if (_instance.languagType == 1)
        {
            return 1;
        }
        else if (_instance.languagType == 0)
        {
            return 2;
        }
        else if (_instance.languagType == 2)
        {
            return 3;
        }
        else if (_instance.languagType == 10)
        {
            return 4;
        }
        else if (_instance.languagType == 9)
        {
            return 5;
        }
        else if (_instance.languagType == 3)
        {
            return 6;
        }
        else if (_instance.languagType == 13)
        {
            return 7;
        }else if (_instance.languagType ==8)
        {
            return 8;
        }


        return 2;
    }

    /// <summary>
    /// Returns the current-language entry of the first row whose changeType column equals str, or
    /// str itself if no row matches. With changeType 2, only type 1 is translated. For example, a
    /// str equal to languageArray[5,2] returns languageArray[5,1], and any other type gets column 2
    /// back. With changeType 1, type 3 reads from arlarr.
    /// </summary>
    public static string getLanguageText(string str)
    {
        string resultstr = str;
        int languagetype = getLanguageType();
        for (int i = 0; i < LanguageConfig.languageArray.GetLength(0); i++)
        {
            if (str.Equals(LanguageConfig.languageArray[i, changeType]))
            {
                if (changeType==2)
                {
                    if (languagetype == 1)
                    {
                        resultstr = LanguageConfig.languageArray[i, languagetype];
                    }
                    else
                        resultstr = LanguageConfig.languageArray[i, 2];
                    break;
                }else
                {
                    // Rows past the end of arlarr, and languages past the table's columns, get the
                    // English column.
                    if (languagetype==3 && i < LanguageConfig.arlarr.Length)
                    {
                        resultstr = LanguageConfig.arlarr[i];
                        break;
                    }
                    resultstr = LanguageConfig.languageArray[i, languagetype < LanguageConfig.languageArray.GetLength(1) ? languagetype : 2];
                    break;
                }
                
            }
        }
        return resultstr;
    }
    public void changeText()
    {
        changeTextPart(GameObject.Find("Canvas"));
    }
    public void changeTextPart(GameObject gopart)
    {
        print(getLanguageType() + "+" + changeType);
        // Does nothing when the device language is already the scene's own column, for example
        // with isChinese set and type 1.
        if (getLanguageType() == changeType)
        {
            return;
        }
        // Includes inactive children. An object that has a Text is handled only as Text, even if
        // it also has an Image.
        Transform[] ts = gopart.transform.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < ts.Length; i++)
        {
            if (ts[i].GetComponent<Text>())
            {
                Text t = ts[i].GetComponent<Text>();
                t.font = font;
                t.text = getLanguageText(t.text);
            }
            else if (ts[i].GetComponent<Image>())
            {
                changeEnglishImage(ts[i].GetComponent<Image>());
            }else if (ts[i].GetComponent<Button>() && ts[i].GetComponent<Button>().transition == Selectable.Transition.SpriteSwap)
            {
                SpriteState ss = ts[i].GetComponent<Button>().spriteState;
                if (ss.highlightedSprite != null)
                {
                    // The key is name_width_height; for example, a 128 by 64 sprite named btn
                    // gives "btn_128_64". A match therefore needs a loaded sprite with exactly
                    // that name.
                    string pname = ss.highlightedSprite.name + "_" + ss.highlightedSprite.textureRect.width + "_" +
                        ss.highlightedSprite.textureRect.height;
                    if (ht.Contains(pname))
                    {
                        ss.highlightedSprite = (Sprite)ht[pname];
                    }
                }
                if (ss.pressedSprite != null)
                {
                    string pname = ss.pressedSprite.name + "_" + ss.pressedSprite.textureRect.width + "_" +
                        ss.pressedSprite.textureRect.height;
                    if (ht.Contains(pname))
                    {
                        ss.pressedSprite = (Sprite)ht[pname];
                    }
                }
                if (ss.disabledSprite != null)
                {
                    string pname = ss.disabledSprite.name + "_" + ss.disabledSprite.textureRect.width + "_" +
                        ss.disabledSprite.textureRect.height;
                    if (ht.Contains(pname))
                    {
                        ss.disabledSprite = (Sprite)ht[pname];
                    }
                }
                // SpriteState is a struct, so the edited copy must be assigned back before the
                // button uses it.
                ts[i].GetComponent<Button>().spriteState = ss;

            }
        }
    }

    public void changeEnglishImage(Image img)
    {
        // Images that have no sprite are left unchanged.
        if (img.sprite == null && img != null)
        {
            return;
        }
        // The sprites of all four folders are searched, matched by name alone; ht holds the first
        // one loaded under each name.
        if (ht.Contains(img.sprite.name))
        {
            img.sprite = (Sprite)ht[img.sprite.name];
        }
    }

}
