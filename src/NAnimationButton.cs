/*
 * In Start, adds two listeners to the Button on the same object: a scale bounce and a click sound.
 * The bounce goes to 1.35, then 0.8, then back to 1, taking 0.125 s for each step.
 */
using UnityEngine;
using UnityEngine.UI;

public class NAnimationButton : MonoBehaviour
{
    private float time = 0.125f;
    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(TweenBubble);
        GetComponent<Button>().onClick.AddListener(PlaySoundClick);

    }

    void TweenBubble()
    {
        // Each step starts from inside the previous one's completion, so the full bounce takes 3 ×
        // 0.125 = 0.375 s.
        LeanTween.scale(GetComponent<RectTransform>(), Vector3.one * 1.35f, time).setOnComplete(() =>
        {
            LeanTween.scale(GetComponent<RectTransform>(), Vector3.one * 0.8f, time).setOnComplete(() =>
            {
                LeanTween.scale(GetComponent<RectTransform>(), Vector3.one, time).setOnComplete(() =>
                {
                });
            });
        });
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
