using UnityEngine;

/// <summary>
/// The level camera; InGameUI places the win effect in front of it.
/// </summary>
public class Cam : MonoBehaviour
{
    public static Cam instance;
    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }
}
