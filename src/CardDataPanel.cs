/*
 * Shows one card's details. DelaySetHeight enlarges the panel and then hides it; ShowCard passes
 * indexCard to the shared CardShow instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardDataPanel : MonoBehaviour
{

    public RectTransform recDes;
    public RectTransform recPanel;

    public Image image;
    public int indexCard;
    public Text positionName;
    public Text nameTH;
    public Text nameEng;
    public Text des;

    // Use this for initialization
    void Awake()
    {

    }

    public void DelaySetHeight()
    {
        // The new height is the description height plus the current height plus 200, so 300 and
        // 500 give 1000; each call grows the panel again.
        recPanel.sizeDelta = new Vector2(recPanel.sizeDelta.x, recDes.sizeDelta.y + recPanel.sizeDelta.y + 200);
        this.gameObject.SetActive(false);
    }

    public void ShowCard()
    {
        CardShow.Instance.ShowCard(indexCard);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
