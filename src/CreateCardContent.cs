/*
 * Builds one result panel per picked card in the scroll view and collects the same text into
 * textShare. CardPanel calls CreateCardDataPanel once the spread is laid out and SetSize once
 * every card is opened; the panel images stay transparent until SetSize. Instance is set in Start,
 * so it stays null until this object has started.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CreateCardContent : MonoBehaviour
{
    public RectTransform recContent;
    public GameObject cardPanelPrefab;

    public List<CardDataPanel> cardDataPanelList = new List<CardDataPanel>();

    public static CreateCardContent Instance;
    public GameObject buttonNext;

    public string textShare;

    // Use this for initialization
    void Start ()
    {
        Instance = this;

        buttonNext.SetActive(false);
    }

    public void CreateCardDataPanel()
    {
        for (int i = 0; i < CardPanel.Instance.cardSpreadList.Count; i++)
        {
            GameObject cardPanel = Instantiate(cardPanelPrefab);
            cardPanel.transform.SetParent(this.gameObject.transform);
            cardPanel.transform.localScale = Vector3.one;

            CardDataPanel cardData = cardPanel.GetComponent<CardDataPanel>();

            // Each panel takes its CardData from the picked card's deck index, and its position
            // title and positionCardDataList entry from pick order i.
            int index = CardPanel.Instance.cardSpreadList[i].GetComponent<NCard>().index;
            CardData card = CardManager.Instance.cardDataList[index];

            cardData.positionName.text = CardManager.Instance.GetTitle(i);
            cardData.des.text = CardManager.Instance.GetDescription(CardManager.Instance.positionCardDataList[i], card);
            textShare += card.nameTH + "(" + card.nameENG + ")" + "\n" + CardManager.Instance.GetDescription(CardManager.Instance.positionCardDataList[i], card) + "\n\n";
            cardData.nameTH.text = card.nameTH;
            cardData.nameEng.text = card.nameENG;
            cardData.image.sprite = card.sprite;
            cardData.indexCard = card.index;
            // A colour of zero keeps the image invisible until SetSize sets it back to one.
            cardData.image.color = Vector4.zero;

            cardDataPanelList.Add(cardData);
            KJTime.Add(cardData.DelaySetHeight, 0.1f, 1);

        }

        // textShare is only appended to here, so building the panels a second time adds to the
        // first text.
        textShare += "\nDownload App : https://download.example/app";
        CardPanel.Instance.isLockUI = false;
        CardPanel.Instance.cardSpread.transform.SetParent(this.gameObject.transform);
        CardPanel.Instance.cardSpread.transform.SetAsFirstSibling();
    }

    public void SetSize()
    {
        for (int i = 0; i < cardDataPanelList.Count; i++)
        {
            cardDataPanelList[i].gameObject.SetActive(true);

            // Grows the content height by each panel's height, on top of the height it already
            // had.
            recContent.sizeDelta = new Vector2(recContent.sizeDelta.x, recContent.sizeDelta.y + cardDataPanelList[i].recPanel.sizeDelta.y);

            cardDataPanelList[i].image.color = Vector4.one;
        }
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
