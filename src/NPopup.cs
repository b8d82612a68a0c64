using UnityEngine;

public class NPopup : MonoBehaviour
{
    /// <summary>
    /// Shows the popup with a bubble.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        NLeanTween.TweenShowBubble(gameObject);
    }
}
