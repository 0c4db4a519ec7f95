using UnityEngine;

/// <summary>
/// Only logs when a ball stays inside its trigger; it has no effect on the game.
/// </summary>
public class Plane : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Ball"))
        {
            Debug.Log("ball plane triger");
        }
    }
}
