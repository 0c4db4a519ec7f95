/*
 * At Start, puts the inspector-set transstr, font or sprite into this object's Text, Image or
 * RawImage. This happens only when the device language (type 1 or not) disagrees with
 * LanguageManager's isChinese flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTransalte : MonoBehaviour {
    public string transstr;
    public Sprite trancsprite;
	// Use this for initialization
	void Start () {
        // These two early returns leave the object unchanged when both sides say Chinese or both
        // say not Chinese.
        if (LanguageManager.getLanguageType() != 1 && !LanguageManager._instance.isChinese)
        {
            return;
        }
        if (LanguageManager.getLanguageType() == 1 && LanguageManager._instance.isChinese)
        {
            return;
        }

        if (gameObject.GetComponent<Text>())
        {
            Text t = gameObject.GetComponent<Text>();
            // The font is switched only when the manager has a font assigned.
            if (t.font!=LanguageManager._instance.font&& LanguageManager._instance.font!=null)
            {
                t.font = LanguageManager._instance.font;
            }

            gameObject.GetComponent<Text>().text = transstr;
        }
        if (gameObject.GetComponent<Image>()&&trancsprite)
        {
            gameObject.GetComponent<Image>().sprite = trancsprite;
        }
        if (gameObject.GetComponent<RawImage>() && trancsprite)
        {
            gameObject.GetComponent<RawImage>().texture = trancsprite.texture;
        }
    }
	
	
}
