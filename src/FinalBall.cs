using UnityEngine;

/// <summary>
/// Groups this container's children by GameManager.count, using integer division.
/// </summary>
public class FinalBall : MonoBehaviour
{
    public int balls;
    public static FinalBall instance;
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

    }

    // Update is called once per frame
    void Update()
    {
        if (FillTriger.instance.isFillTrig)
        {
            Debug.Log("my fill" + transform.childCount);
            // This divides by zero if GameManager.count is 0, which can happen once Subtraction
            // gates have removed every ball.
            balls = transform.childCount / GameManager.instance.count;
        }
    }
}
