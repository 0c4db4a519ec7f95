using UnityEngine;

/// <summary>
/// Wheel the player drags sideways; Player copies its rotation every frame.
/// </summary>
public class SteeringWheel : MonoBehaviour
{
    public float speed = 1;
    public static SteeringWheel instance;
    float lastX;
    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            lastX = Input.mousePosition.x;
        // While the finger is down, the wheel turns about Z by the horizontal drag since the last
        // frame.
        if (Input.GetMouseButton(0))
        {
            transform.rotation = transform.rotation * Quaternion.Euler(0, 0, -(Input.mousePosition.x - lastX) * speed);
            lastX = Input.mousePosition.x;
        }
    }
}
