/*
 * Holds the shared level state: the target ball count, the ball prefab list, the list of spawned
 * balls still in play, and the live ball count, which starts at the number of children of balls.
 * The first left click hides child 0, and every frame the count is written to the head counter
 * text.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public int balNum;
    public Transform balls;
    public List<GameObject> ballList = new List<GameObject>();
    public List<GameObject> newBalList = new List<GameObject>();
    public int count;
    public static GameManager instance;
    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }
    void Start()
    {
        count = balls.transform.childCount;

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            this.transform.GetChild(0).gameObject.SetActive(false);

        InGameUI.instance.headCount.text = count.ToString();
    }
}
