/*
 * Saves screenshots on key presses, with file names built from the product name, the resolution
 * and a counter kept in PlayerPrefs under number.
 */
using UnityEngine;

public class TakeScreenShot : MonoBehaviour
{
    private string resolution;
    public KeyCode key = KeyCode.G;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(key))
        {
            resolution = "" + Screen.width + "X" + Screen.height;
            // Example file name: product_ScreenShot-1920X1080-3.png; the counter then becomes 4.
            ScreenCapture.CaptureScreenshot(Application.productName + "_ScreenShot-" + resolution + "-" + PlayerPrefs.GetInt("number", 0) + ".png");
            PlayerPrefs.SetInt("number", PlayerPrefs.GetInt("number", 0) + 1);
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            resolution = "" + Screen.width + "X" + Screen.height;
            // A superSize of 5 saves the image at five times the screen resolution.
            ScreenCapture.CaptureScreenshot(Application.productName + "_HIGH_ScreenShot-" + resolution + "-" + PlayerPrefs.GetInt("number", 0) + ".png",5);
            PlayerPrefs.SetInt("number", PlayerPrefs.GetInt("number", 0) + 1);
        }
    }
}
