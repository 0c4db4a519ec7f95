using UnityEngine;

public class TranslateObject : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Translates this object and its children once, at Start.
        LanguageManager._instance.changeTextPart(gameObject);
    }
    void OnEnable()
    {
    }
    // Update is called once per frame
    void Update () {
	
	}
}
public class TranslateObject_enable : MonoBehaviour
{

    void Start()
    {
    }
    /// <summary>
    /// Translates on every enable, so the texts are passed through the lookup each time the object
    /// is shown.
    /// </summary>
    void OnEnable()
    {
        changetext();
    }
    void changetext()
    {
        // Requires a Text component on this same object, otherwise the property access throws.
        print(transform.GetComponent<UnityEngine.UI.Text>().text);
        LanguageManager._instance.changeTextPart(gameObject);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
