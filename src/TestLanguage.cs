using UnityEngine;
using UnityEngine.UI;
public class TestLanguage : MonoBehaviour {

    public Text UI;
    // Use this for initialization
    void Start() {
        // Shows the enum name of Unity's device language, such as Thai.
        UI.text = Application.systemLanguage.ToString();
    }

    // Update is called once per frame
    void Update() {

    }
}
