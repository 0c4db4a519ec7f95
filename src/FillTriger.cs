/*
 * Collects the balls that enter this trigger by reparenting them here, then decides the level's
 * outcome. OnTriggerEnter moves each ball under this object, drops it from GameManager.newBalList
 * and plays the flash and the sound. Once that list is empty, Update compares the child count with
 * the target taken from GameManager.balNum and schedules InGameUI's win or loss methods by name.
 * isFilReach latches, so only one outcome is ever scheduled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FillTriger : MonoBehaviour
{
    public int n;
    public int m;
    public bool isFillTrig;
    public bool isFilReach;
    public static FillTriger instance;
    public GameObject whiteShadingObject;
    public ParticleSystem ballFillEffect;



    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }
    void Start()
    {
        n = GameManager.instance.balNum;
        InGameUI.instance.finalBalScore.text = "/" + n.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // childCount also includes this object's fixed children, such as child 0, not only the
        // balls that were caught.
        m = transform.childCount;
        if (isFillTrig)
        {
            InGameUI.instance.ballScore.text = "" + this.transform.childCount.ToString();


            // A count of n or more is a win, fewer is a loss.
            if (transform.childCount >= n && GameManager.instance.newBalList.Count == 0 && isFilReach == false)
            {
                // Win sequence: the particles come at 1.2 s and LevelCompleted at 2.2 s, and
                // LevelCompleted adds its own 1.3 s before the panel appears.
                InGameUI.instance.Invoke("particleComplete", 1.2f);
                InGameUI.instance.Invoke("LevelCompleted", 2.2f);
                MakeChildActive();
                isFilReach = true;
            }
            if (transform.childCount < n && GameManager.instance.newBalList.Count == 0 && isFilReach == false)
            {
                InGameUI.instance.Invoke("LevelFailed", 1.3f);
                isFilReach = true;
            }
        }
    }



    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Ball"))
        {
            isFillTrig = true;
            other.gameObject.transform.parent = this.transform;
            GameManager.instance.newBalList.Remove(other.gameObject);

            StartCoroutine(BallFillParticle());
            if (SoundManager.instance)
                SoundManager.instance.playMySound(SoundManager.instance.ballTouch);
            // With more than 20 children, child 0 is switched on.
            if (transform.childCount > 20)
            {
                transform.GetChild(0).gameObject.SetActive(true);
            }

        }
    }
    public IEnumerator BallFillParticle()
    {
        ballFillEffect.Play();
        whiteShadingObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        whiteShadingObject.SetActive(false);
    }
    public void MakeChildActive()
    {

        // Switches on every child of child 0.
        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
        }
    }
}
