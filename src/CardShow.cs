/*
 * Shows the detail panel for one card. Awake parks the panel 3000 units above its placed position.
 * ShowCard fills the texts, images and zodiac icons from CreateCards data, logs an analytics
 * event, calls NAdManager.ShowAds(false) and tweens the panel to local (0, 0, 0). HideCard tweens
 * it 3000 units up again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CardShow : MonoBehaviour
{
    public static CardShow Instance;

    public Text header;
    public Text des;
    public Text cat;
    public Text element;
    public Text cardTypeDes;
    public Text titleCardType;
    public Text upRight;
    public Text reversed;

    public Image image;
    public Image elementImage;
    public Image astrologyImage;

    public Image[] zodiacIcons;

    public GameObject scrollContent;

    void Awake()
    {
        Instance = this;

        this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y + 3000, this.gameObject.transform.localPosition.z);
    }

    // Use this for initialization
    void Start ()
    {

    }

    public void ShowCard(int index)
    {

        NAnalytic.SendEventCustom("ShowCardDetails", SceneManager.GetActiveScene().name);
        NAdManager.Instance.ShowAds(false);

        // Resets the scroll content to the top, turns its ContentSizeFitter off, and turns it back
        // on through KJTime after 0.1 s.
        scrollContent.transform.localPosition = new Vector3(scrollContent.transform.localPosition.x, 0, scrollContent.transform.localPosition.z);
        scrollContent.GetComponent<ContentSizeFitter>().enabled = false;
        KJTime.Add(()=> 
        {
            scrollContent.GetComponent<ContentSizeFitter>().enabled = true;
        }, 0.1f, 1);
        
        // index is one more than the list position, so ShowCard(1) reads the first entry.
        CardNewData data = CreateCards.Instance.CardNewDataList[index - 1];

        LeanTween.moveLocal(this.gameObject, new Vector3(0, 0, 0), 0.3f);

        header.text = data.name;
        des.text = data.des;
        cat.text = data.category;
        element.text = data.element;

        image.sprite = data.sprite;
        // Astrology cards show only the first icon at full scale. Zodiac cards fill one icon per
        // image at 0.85 scale and hide the rest, so zodiacImages must not outnumber zodiacIcons.
        if(data.cardType == CardNewData.CardType.astrology)
        {
            cardTypeDes.text = data.cardTypeDes;
            titleCardType.text = "Astrology";
            zodiacIcons[0].sprite = data.zodiacImages[0];
            SetAstrologyIcon();
        }
        else
        {
            cardTypeDes.text = data.cardTypeDes;
            titleCardType.text = "Zodiac";
            for(int i = 0 ; i < data.zodiacImages.Count; i ++)
            {
                print(data.zodiacImages[i]);

                zodiacIcons[i].sprite = data.zodiacImages[i];
            }

            SetZodiacIcon(data.zodiacImages.Count);
        }

        elementImage.sprite = data.elementImage;
        upRight.text = data.upRight;
        reversed.text = data.reversed;
    }

    void SetZodiacIcon(int count)
    {
        for (int y = 0; y < zodiacIcons.Length; y++)
        {
            zodiacIcons[y].transform.localScale = Vector3.one * 0.85f;
        }

        for (int y = 0; y < zodiacIcons.Length; y++)
        {
            zodiacIcons[y].gameObject.SetActive(y < count);
        }
    }

    void SetAstrologyIcon()
    {
        for (int y = 0; y < zodiacIcons.Length; y++)
        {
            zodiacIcons[y].transform.localScale = Vector3.one;
        }

        for (int y = 1; y < zodiacIcons.Length; y++)
        {
            zodiacIcons[y].gameObject.SetActive(false);
        }
    }

    public void HideCard ()
    {
        // The offset is added to the current position, so hiding the panel while it is away from
        // (0, 0, 0) lifts it further.
        LeanTween.moveLocal(this.gameObject, new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y + 3000, this.gameObject.transform.localPosition.z), 0.3f).setOnComplete(() => 
        {

        });
    }

	void Update ()
    {
	
    }
}
