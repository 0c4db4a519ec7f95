/*
 * Gate that removes each ball entering it: it lowers n and GameManager.count, destroys the ball,
 * drops it from newBalList and hides itself when n reaches 0.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class Subtraction : MonoBehaviour
{
    public int n;
    public static Subtraction instance;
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
        // The label is refreshed every frame, so it follows n as balls pass through.
        this.transform.GetChild(1).GetComponent<TextMeshPro>().text = "" + n;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Ball"))
        {
            Debug.Log("sub");
            n -= 1;

            GameManager.instance.count -= 1;
            // Destroy is deferred to the end of the frame, so the Remove that follows still
            // matches the same object.
            Destroy(other.gameObject);
            GameManager.instance.newBalList.Remove(other.gameObject);
            if (n == 0)
            {
                this.gameObject.SetActive(false);
            }
        }
    }

}
