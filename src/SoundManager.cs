/*
 * Plays sound effects as one-shots on a single AudioSource. Registration happens in Start, so the
 * instance is null before then, which is why callers check it; later copies destroy only their own
 * component.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource _AS;
    public static SoundManager instance;

    public AudioClip levelComplete;
    public AudioClip levelFail;
    public AudioClip ballCreate;
    public AudioClip ballTouch;
    public AudioClip multSound;
    public AudioClip loseBall;
    void Start()
    {
        if (instance)
        {
            DestroyImmediate(this);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);
    }

    public void playMySound(AudioClip sound)
    {
        _AS.PlayOneShot(sound);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
