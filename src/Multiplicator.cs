/*
 * Gate that spawns n new balls for each ball that enters it. The new balls become its children,
 * are added to GameManager.newBalList and raise GameManager.count. Until the first multiplication,
 * Update keeps startCount equal to the current count; after that startCount stays frozen and sets
 * how many spawns the gate allows.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class Multiplicator : MonoBehaviour
{
    public int n;
    public int ballCount = 0;
    public int startCount = 0;
    public bool isMulti;
    public static Multiplicator instance;
    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        this.transform.GetChild(1).GetComponent<TextMeshPro>().text = "" + n;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isMulti)
            startCount = GameManager.instance.count;

    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Ball"))
        {
            // Balls already parented here, including ones it spawned, are skipped, so each ball is
            // multiplied only once.
            if (other.gameObject.transform.parent != this.transform)
            {
                Debug.Log("Ball trigger");
                for (int i = 0; i < n; i++)
                {
                    isMulti = true;
                    ballCount++;
                    GameManager.instance.count++;
                    Debug.Log("Count is:" + i);
                    // The int Random.Range excludes its maximum, so Count picks from the whole list.
                    GameObject newBall = Instantiate(GameManager.instance.ballList[Random.Range(0, GameManager.instance.ballList.Count)], transform.position, Quaternion.identity);
                    if (SoundManager.instance)
                        SoundManager.instance.playMySound(SoundManager.instance.ballCreate);
                    other.transform.parent = this.transform;
                    newBall.transform.parent = this.transform;
                    // DOTween From tweens each new ball from zero up to its current scale over
                    // half a second.
                    newBall.transform.DOScale(Vector3.zero, 0.5f).From();
                    GameManager.instance.newBalList.Add(newBall);
                    // Closes the gate after startCount × n spawns, e.g. 5 balls and n = 3 close it
                    // after 15.
                    if (ballCount == startCount * n)
                    {
                        Debug.Log("Count reached");
                        this.GetComponent<Collider>().enabled = false;
                    }
                }
            }
        }
    }
}
