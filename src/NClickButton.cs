using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adds only the click sound to a Button, with no animation.
/// </summary>
public class NClickButton : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(PlaySoundClick);
    }

    void PlaySoundClick()
    {
        KJCanary.PlaySoundGameClips("3.ButtonClick");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
