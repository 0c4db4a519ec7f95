/*
 * Copies the SteeringWheel's rotation every frame, and a right click reloads the current scene.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float speed;
    public static Player instance;
    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        }
        transform.rotation = SteeringWheel.instance.transform.rotation;
    }
}
