using UnityEngine;

/// <summary>
/// Empty component with no behaviour; adding it changes nothing.
/// </summary>
public class TesrLeanTween : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
