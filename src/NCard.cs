/*
 * A tarot card in CardPanel's spread. The first tap, when CardPanel allows selection, marks it
 * selected, adds it to the spread and plays a colour shake. A later tap flips it face up once
 * opening is allowed, and taps after that show it in CardShow. Taps do nothing while CardPanel
 * locks the UI, and reshuffle when selection is not allowed.
 */
using UnityEngine;
using UnityEngine.UI;

public class NCard : MonoBehaviour
{
    public Image image;
    public Sprite sprite;

    public int index;
    public bool isSelect;
    public bool isLock;
    void Start()
    {

    }

    public void OnSelect()
    {
        Select();
    }

    private void Select()
    {
        if (CardPanel.Instance.isLockUI) return;
        if (!CardPanel.Instance.canSelectCard)
        {
            CardPanel.Instance.Shuffle();
            return;
        }

        if (!isSelect)
        {
            isSelect = true;
            CardPanel.Instance.AddCardToListSpread(gameObject);
            LeanTween.color(gameObject.GetComponent< RectTransform >(), Color.black, 1).setEaseShake();
        }
        else if (CardPanel.Instance.canOpenCard && !isLock)
        {
            // isLock keeps the flip from running twice; the next tap goes to the CardShow branch.
            isLock = true;

            LeanTween.rotateY(gameObject, 0, 1);
            gameObject.transform.SetAsLastSibling();
            KJCanary.PlaySoundGameClips("open card", false, 0.5f);
            KJTime.Add(() =>
            {
                image.sprite = sprite;
                CardPanel.Instance.CheckAndShowLastText();
            }, 0.5f, 1); 
        }

        else if (CardPanel.Instance.canOpenCard  )
        {
            // The sprite name must be a whole number; the parsed value picks the card CardShow
            // displays.
            CardShow.Instance.ShowCard(int.Parse(sprite.name));
        }
    }

}
