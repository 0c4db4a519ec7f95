/*
 * Counts enables of every instance in one static counter, and requests an interstitial on each
 * enable once that count passes ADManager.startAdtime.
 */
using UnityEngine;
using UnityEngine.UI;

public class InertEnable : MonoBehaviour
{
    public bool isdelay;
    // Use this for initialization
    static int intime = 0;
    /// <summary>
    /// With startAdtime 0, the very first enable already passes (1 &gt; 0).
    /// </summary>
    void OnEnable()
    {
        intime++;
        if (isdelay)
            Invoke("iv", 0.01f);
        else
            iv();
    }
    void iv()
    {
        print(gameObject.name + "==onenable" + intime);
        if (intime > ADManager._instance.startAdtime)
            ADManager._instance.showInsert();
    }

}
