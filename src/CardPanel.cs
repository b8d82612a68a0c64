/*
 * Runs the card-reading screen as a chain of steps: gender choice, dealing 78 card backs into two
 * piles, a one-time shuffle animation, laying the piles out as two columns to pick from, moving
 * the picked cards into CardManager's spread layout, then handing off to CreateCardContent.
 * Dealing runs as LeanTween callbacks repeated with setRepeat, each lambda sharing one captured
 * counter. isLockUI stops Shuffle and DeployChooseCard from starting mid-animation. cardList keeps
 * dealing order, so positions 0-38 form the left pile and 39-77 the right, and cardStartPosList
 * records where each card landed so the shuffle can put it back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CardPanel : MonoBehaviour
{
    public bool isTest = false;

    public Dropdown ageDropDown;
    public Image i_female;
    public Image i_male;
    public GameObject b_profileNext;
    public GameObject b_genderNext;

    public GameObject cardPrefab;

    public GameObject share;
    public GameObject scrollCard;

    public GameObject left;
    public GameObject right;

    public GameObject shuffle;
    public GameObject draw;

    public GameObject topcanvas;

    public GameObject cardSpread;

    public GameObject backButton;

    public Text header;

    /// <summary>
    /// Number of cards still to pick. SetUpCard sets it to the spread template's slot count, and
    /// AddCardToListSpread counts it down, reaching 0 on the last pick.
    /// </summary>
    public int chooseCard = 0;
    private int countShuffle = 0;

    List<GameObject> cardList = new List<GameObject>();
    List<Vector3> cardStartPosList = new List<Vector3>();

    /// <summary>
    /// Deck size. The piles split at 39, so cards 0-38 go left and 39-77 go right.
    /// </summary>
    private int cardCount = 78;

    public List<GameObject> cardSpreadList = new List<GameObject>();

    public static CardPanel Instance;

    /// <summary>
    /// Set while dealing or shuffling runs. Shuffle and DeployChooseCard return early while it is
    /// set.
    /// </summary>
    public bool isLockUI = false;

    /// <summary>
    /// Set to true once the spread is laid out (canOpenCard) and once the choice columns are dealt
    /// (canSelectCard).
    /// </summary>
    public bool canOpenCard = false;
    public bool canSelectCard = false;

    /// <summary>
    /// Assigns the static Instance, so the last CardPanel to wake is the one other classes reach.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start ()
	{
        scrollCard.SetActive(false);

        SetGender();
    }
	
	// Update is called once per frame
	void Update ()
	{
	}

    /// <summary>
    /// Index 0 dims the female image to grey and shows the male image at full colour; any other
    /// index does the reverse. Only the images and the next button change, and the choice is not
    /// stored here.
    /// </summary>
    public void SelectGender(int index)
    {
        if (index == 0)
        {
            i_female.color = new Color(0.31f, 0.31f, 0.31f);
            i_male.color = new Color(1, 1, 1);
        }
        else
        {
            i_female.color = new Color(1, 1, 1);
            i_male.color = new Color(0.31f, 0.31f, 0.31f);
        }
        b_genderNext.SetActive(true);
    }

    /// <summary>
    /// First step, shown by Start: it hides the back, shuffle, share and next buttons, and
    /// SelectGender reveals the next button later.
    /// </summary>
    void SetGender()
    {
        backButton.SetActive(false);
        shuffle.SetActive(false);
        share.SetActive(false);
        if (NLocalization.CheckLanguage() == SystemLanguage.Thai)
        {
            header.text = "เลือกเพศ";
        }
        else
        {
            header.text = "Gender";
        }

        b_genderNext.SetActive(false);
    }

    public void ButtonNextGender()
    {
        i_female.gameObject.SetActive(false);
        i_male.gameObject.SetActive(false);
        b_genderNext.SetActive(false);

        SetUpCard();

    }

    public void ButtonNextProfile()
    {
        ageDropDown.gameObject.SetActive(false);
        b_profileNext.SetActive(false);

        SetUpCard();
        print(ageDropDown.value);
    }

    /// <summary>
    /// Stores the dropdown index, not the age itself, under the age key. Option 0 is age 8, so
    /// Shuffle adds 8 back.
    /// </summary>
    public void OnSelectAge(Dropdown change)
    {
        print("OnSelectAge " + ageDropDown.value);
        PlayerPrefs.SetInt("age", ageDropDown.value);

        b_profileNext.SetActive(true);
    }

    void SetProfile()
    {
        ageDropDown.onValueChanged.AddListener(delegate { OnSelectAge(ageDropDown); });
        ageDropDown.gameObject.SetActive(true);

        if (NLocalization.CheckLanguage() == SystemLanguage.Thai)
        {
            header.text = "เลือกอายุ";
        }
        else
        {
            header.text = "Age";
        }

        // Options run from 8 to 80, which makes 73 entries, so dropdown index i means age i + 8.
        List<string> allAge = new List<string>();
        for (int i = 8; i <= 80; i++)
        {
            allAge.Add(i.ToString());
        }

        ageDropDown.AddOptions(allAge);

        // Assigned after the listener is attached, so a saved value that differs from the current
        // one fires OnSelectAge and shows the next button. The fallback 8 is an index and selects
        // age 16.
        ageDropDown.value = PlayerPrefs.GetInt("age", 8);
    }

    /// <summary>
    /// Resets the buttons and gives the prefab CardManager's back sprite so every dealt card shows
    /// it. It also takes the pick count from the spread template's slots and starts
    /// countForShowLastText at that same count.
    /// </summary>
    void SetUpCard()
    {
        share.SetActive(false);

        cardPrefab.GetComponent<Image>().sprite = CardManager.Instance.GetBackCard();

        backButton.SetActive(false);
        shuffle.SetActive(false);
        draw.SetActive(false);

        chooseCard = CardManager.Instance.GetTranfromSpread().GetComponent<LoadSaveCardData>().cardList.Length;
        countForShowLastText = chooseCard;

        if (NLocalization.CheckLanguage() == SystemLanguage.Thai)
        {
            header.text = "กำลังแจกไพ่ทั้ง 78 ใบ";
        }
        else
        {
            header.text = "Handing out 78 cards";
        }

        DeployCard();
    }

    /// <summary>
    /// Deals cardCount cards, one per LeanTween callback 0.01 s apart. index is shared by every
    /// callback and counts the cards made so far, so card n heads for (1.2n, 125 + 1.2n) in its
    /// pile; card 10 goes to (12, 137). Each card starts at local (500, 0), at five times scale and
    /// tilted 25 degrees, then tweens over 0.25 s to that point, to rotation 0 and to scale 2.5.
    /// </summary>
    public void DeployCard()
    {
        if (isTest == true)
        {
            DeployChooseCard();
            return;
        }

        int index = 0;
        float delay = 0.01f;

        isLockUI = true;

        if (NLocalization.CheckLanguage() == SystemLanguage.Thai)
        {
            header.text = "กำลังแจกไพ่ทั้ง 78 ใบ";
        }
        else
        {
            header.text = "Handing out 78 cards";
        }

        LeanTween.delayedCall(delay, () =>
          {
              float time = 0.25f;

              float pos = 1.2f;

              Vector2 posTarget = new Vector2(pos * index, 125 + (pos * index));

              GameObject card = Instantiate(cardPrefab);
              CloneCardData(card.GetComponent<NCard>(), index);

              // Cards 0-38 join the left pile and the rest join the right pile.
              if (index < 39)
              {
                  card.transform.SetParent(left.transform);

              }
              else
              {
                  card.transform.SetParent(right.transform);
              }

              card.transform.localPosition = new Vector2(1000 / 2, 0);
              card.transform.localScale = new Vector3(5, 5, 5);
              card.transform.eulerAngles = new Vector3(card.transform.eulerAngles.x, card.transform.eulerAngles.y, card.transform.eulerAngles.z + 25);

              LeanTween.moveLocal(card, posTarget, time).setOnComplete(() =>
                    {
                        // Recorded when the move ends. SetCard later returns cardList[i] to
                        // cardStartPosList[i], so both lists must grow in the same order.
                        cardStartPosList.Add(card.transform.localPosition);

                        if(index % 3 == 0)
                        {
                            KJCanary.PlaySoundGameClips("pick card");
                        }
                    }
              );
              LeanTween.rotateZ(card, 0, time);
              LeanTween.scale(card, new Vector3(2.5f, 2.5f, 2.5f), time);

              index++;

              cardList.Add(card);

              // Once the counter reaches cardCount - 1, unlocks the UI and schedules ShowShuffle
              // through KJTime.
              if (index == cardCount - 1)
              {
                  isLockUI = false;

                  KJTime.Add(ShowShuffle, 1f, 1);
              }


          }
        )
        .setRepeat(cardCount);


    }

    /// <summary>
    /// Gives the NCard its face sprite and deck position from CardManager.cardDataList, so that
    /// list needs an entry for every index dealt.
    /// </summary>
    private void CloneCardData(NCard card, int index)
    {
        card.sprite = CardManager.Instance.cardDataList[index].sprite;
        card.index = index;
    }

    /// <summary>
    /// Slides both piles to (500, -500), moves every card under topcanvas, then deals from the end
    /// of cardList down (index 77 to 0) into two columns. Each callback, 0.05 s apart, places one
    /// card, turned 90 degrees at scale 1. The draw and shuffle buttons are hidden before the lock
    /// check, so they disappear even when this returns early.
    /// </summary>
    public void DeployChooseCard()
    {
        int index = cardCount - 1;
        int indexPos = 0;

        HideDraw();
        HideShuffle();

        if (isLockUI == true)
            return;

        isLockUI = true;

        if (NLocalization.CheckLanguage() == SystemLanguage.Thai)
        {
            header.text = "กำลังแจกไพ่";
        }
        else
        {
            header.text = "Handing out the cards";
        }

        LeanTween.moveLocal(left, new Vector2(1000f / 2, -500), 0.5f);
        LeanTween.moveLocal(right, new Vector2(1000f / 2, -500), 0.5f)
            .setOnComplete(() =>
         {
             // Moving the cards to topcanvas lets them leave the piles as the piles move. Each
             // card is reparented again when its own tween ends.
             for (int i = 0; i < cardList.Count; i++)
             {
                 cardList[i].transform.SetParent(topcanvas.transform);
             }
             LeanTween.delayedCall(0.05f, () =>
               {
                   KJCanary.PlaySoundGameClips("open card");

                   float time = 0.5f;

                   float pos = 30f;

                   Vector2 posTarget;

                   GameObject card = null;
                   if (isTest == false)
                   { 
                       card = cardList[index];
                   }

                   // indexPos counts the cards placed so far. Cards 77 down to 39 come first and
                   // stack in the x -300 column at y = 625 - 30 × indexPos, from 625 to -515.
                   // Cards 38 down to 0 follow, and subtracting 39 restarts their column at 625:
                   // index 38 (indexPos 39) lands at (300, 625) and index 0 (indexPos 77) at (300,
                   // -515).
                   if (index < 39)
                   {
                       posTarget = new Vector2(300, 625 - (pos * (indexPos - 39)));

                       LeanTween.moveLocal(card, posTarget, time)
                            .setOnComplete(() =>
                            {
                                card.transform.SetParent(right.transform);
                            });
                   }
                   else
                   {
                       posTarget = new Vector2(-300, 625 - (pos * (indexPos)));

                       LeanTween.moveLocal(card, posTarget, time)
                           .setOnComplete(() =>
                           {
                               card.transform.SetParent(left.transform);
                           });
                   }

                   LeanTween.rotateZ(card, 90, time);
                   LeanTween.scale(card, new Vector3(1f, 1f, 1f), time);

                   index--;
                   indexPos++;

                   // index reaches 0 after the callback for card 1. The prompt with the pick count
                   // and the unlocking of selection are then scheduled through KJTime.
                   if (index == 0)
                   {
                       KJTime.Add(() =>
                       {
                           if (NLocalization.CheckLanguage() == SystemLanguage.Thai)
                           {
                               header.text = "เลือกไพ่ " + chooseCard + " ใบ";
                           }
                           else
                           {
                               header.text = "Choose " + chooseCard + " Cards";
                           }

                           isLockUI = false;
                           canSelectCard = true;
                       }, 1f, 1);
                   }

               }
             )
             .setRepeat(cardCount);
         });
    }

    /// <summary>
    /// An alternative layout. After the same pile move, each card's world position is offset by 100
    /// × (sin a, cos a, local z), with a = index / 78 × 6 radians, just under a full turn; index 39
    /// gives a = 3, about (14, -99). Unlike DeployChooseCard, it neither checks nor sets isLockUI
    /// and never sets canSelectCard.
    /// </summary>
    public void DeployChooseCardCircle()
    {
        int index = cardCount - 1;
        int indexPos = 0;

        HideDraw();
        HideShuffle();

        LeanTween.moveLocal(left, new Vector2(1000f / 2, -500), 0.5f);
        LeanTween.moveLocal(right, new Vector2(1000f / 2, -500), 0.5f)
            .setOnComplete(() =>
            {
                for (int i = 0; i < cardList.Count; i++)
                {
                    cardList[i].transform.SetParent(topcanvas.transform);
                }
                LeanTween.delayedCall(0.05f, () =>
                {
                    float time = 0.5f;

                    GameObject card = cardList[index];

                    Vector3 posCal = new Vector3(Mathf.Sin( (index/78f) * 6), Mathf.Cos((index / 78f) * 6), card.transform.localPosition.z)*100f;
                    card.transform.position = card.transform.position + posCal;

                    LeanTween.rotate(card, new Vector3(0, 0, 90), time);
                    LeanTween.scale(card, new Vector2(1f, 1f), time);

                    index--;
                    indexPos++;

                    if (index == 0)
                    {

                        if (NLocalization.CheckLanguage() == SystemLanguage.Thai)
                        {
                            header.text = "เลือกไพ่ " + chooseCard + " ใบ";
                        }
                        else
                        {
                            header.text = "Choose " + chooseCard + " Cards";
                        }

                    }

                }
              )
              .setRepeat(cardCount);
            });
    }

    /// <summary>
    /// Lets Shuffle run only once for this panel.
    /// </summary>
    bool isEndShuffle = false;

    /// <summary>
    /// Spreads the piles to x -270 and 270, restacks them in ShuffleLeftAndRight when the right
    /// pile arrives, and raises the draw button. countShuffle is only incremented here.
    /// </summary>
    public void Shuffle()
    {
        if (isEndShuffle == true)
            return;

        if (isLockUI == true)
            return;

        isLockUI = true;

        countShuffle++;

        if (NLocalization.CheckLanguage() == SystemLanguage.Thai)
        {
            // The count shown is the stored dropdown index plus 8, which is the age itself.
            header.text = "สลับไพ่ " + (PlayerPrefs.GetInt("age") + 8) + " ครั้ง";
        }
        else
        {
            header.text = "Shuffling the cards";
        }

        LeanTween.moveLocal(left, new Vector2(-270f, 0), 0.2f);
        LeanTween.moveLocal(right, new Vector2(270f, -36), 0.2f).setOnComplete(ShuffleLeftAndRight);

        ShowDraw();

        isEndShuffle = true;
    }

    /// <summary>
    /// Two independent sequences of 39 callbacks each restack one pile with a bounce ease. Left
    /// cards 0-38 go to (i, 86 - i) and right cards 39-77 go to (i, 125 - i). SetCard is scheduled
    /// 0.7 s after this starts.
    /// </summary>
    private void ShuffleLeftAndRight()
    {
        int indexL = 0;
        KJCanary.PlaySoundGameClips("shuffle card", false, 0.25f);
        LeanTween.delayedCall(0.01f, () => {

            float time = 0.3f;

            float pos = 1f;

            GameObject card = cardList[indexL];

            Vector2 posTarget = new Vector2( pos*indexL, 86- (pos * indexL));
            
            LeanTween.moveLocal(card, posTarget, time).setEase(LeanTweenType.easeInBounce);

            indexL++;

        }).setRepeat(39);

        int indexR = 0;
        LeanTween.delayedCall(0.01f, () => {

            float time = 0.3f;

            float pos = 1f;

            Vector2 posTarget = new Vector2(pos * indexR, 125 - (pos * indexR));

            GameObject card = cardList[indexR + 39];

            LeanTween.moveLocal(card, posTarget, time).setEase(LeanTweenType.easeInBounce);

            indexR++;

        }).setRepeat(39);

        LeanTween.delayedCall(0.7f, SetCard);
    }

    /// <summary>
    /// Recentres both piles, unlocking the UI when the right pile arrives, and tweens each card
    /// back to the position recorded for it while dealing.
    /// </summary>
    void SetCard()
    {
        int index = 0;
        LeanTween.moveLocal(left, new Vector2(0f,0), 0.2f);
        LeanTween.moveLocal(right, new Vector2(0, 0), 0.2f).setOnComplete(() => 
        {
            isLockUI = false;
        });


        foreach (GameObject card in cardList)
        {
            LeanTween.moveLocal(card, cardStartPosList[index], 0.6f);

            

            index++;
        }
    }

    /// <summary>
    /// Called once per picked card. A card with index 39 or more, dealt into the x -300 column,
    /// moves +100 in x; the others move -100, so index 38 gives -100 and index 39 gives +100. When
    /// chooseCard hits 0 the UI locks, and after the last move every picked card goes under
    /// cardSpread before SetTranfromSpread lays them out.
    /// </summary>
    public void AddCardToListSpread(GameObject card)
    {
        cardSpreadList.Add(card);

        float posX = 0;

        if(card.GetComponent<NCard>().index + 1 > 39)
        {
            posX = 100;
        }
        else
        {
            posX = -100;
        }

        chooseCard--;

        if (chooseCard == 0)
        {
            isLockUI = true;
        }

        KJCanary.PlaySoundGameClips("pick card");

        // Captured before the tween starts, so the completion callback knows whether this call was
        // the last pick.
        bool isLastCard = chooseCard == 0;
        LeanTween.moveLocalX(card, card.transform.localPosition.x + posX, 0.2f).setOnComplete(() => 
        {
            if(isLastCard)
            {
                print("SetTranfromSpread");
                cardSpreadList.ForEach((i) =>
                {
                    i.transform.SetParent(cardSpread.transform);
                });
                SetTranfromSpread();
            }
        });
    }

    /// <summary>
    /// Clones the spread template from CardManager and uses its slots only as targets. The slots
    /// are hidden, and picked card i tweens over 1 s to slot i's position, scale and z rotation, so
    /// pick order decides the slot. The piles fly off to x ±2000 and are disabled. Then a KJTime
    /// step allows opening cards, shows the back button and builds the result panels through
    /// CreateCardContent.
    /// </summary>
    public void SetTranfromSpread()
    {
        scrollCard.SetActive(true);

        GameObject spread = Instantiate(CardManager.Instance.GetTranfromSpread());

        spread.transform.SetParent(this.gameObject.transform);

        spread.transform.localScale = Vector3.one;

        LoadSaveCardData saveData = spread.GetComponent<LoadSaveCardData>();

        for (int i = 0; i < saveData.cardList.Length; i++)
        {
            saveData.cardList[i].gameObject.SetActive(false);
        }

        LeanTween.moveLocalX(left, -2000, 0.5f).setEaseInBack().setOnComplete(() => {
            left.SetActive(false);
        });

        LeanTween.moveLocalX(right, 2000, 0.5f).setEaseInBack().setOnComplete(() => {

            right.SetActive(false);

            // cardSpreadList must hold at least as many cards as the template has slots, which
            // SetUpCard ensures by setting chooseCard to that count.
            for (int i = 0; i < saveData.cardList.Length; i++)
            {
                float time = 1f;

                LeanTween.moveLocal(cardSpreadList[i], saveData.cardList[i].transform.localPosition, time);
                LeanTween.scale(cardSpreadList[i], saveData.cardList[i].transform.localScale, time);
                LeanTween.rotateZ(cardSpreadList[i], saveData.cardList[i].transform.rotation.eulerAngles.z, time);
            }
            KJTime.Add(()=> 
            {
                canOpenCard = true;
                if (NLocalization.CheckLanguage() == SystemLanguage.Thai)
                {
                    header.text = "เปิดไพ่ทุกใบเพื่อดูผลการทำนาย";
                }
                else
                {
                    header.text = "Open All Cards";
                }
                backButton.SetActive(true);
                CreateCardContent.Instance.CreateCardDataPanel();

            },1,1);
        });
    }

    void ShowShuffle()
    {
        shuffle.SetActive(true);

        if (NLocalization.CheckLanguage() == SystemLanguage.Thai)
        {
            header.text = "ทำการสลับไพ่ โดยใช้มือซ้าย \n (การสลับไพ่จะเกิดขึ้นจริงในสำรับ โดยจะสลับตามอายุ)";
        }
        else
        {
            header.text = "Shuffling the cards";
        }
    }

    void HideShuffle()
    {
        shuffle.SetActive(false);
    }

    /// <summary>
    /// Hides shuffle and shows draw, dropping it 1000 units, then after 1.5 s slides it back to its
    /// old y over 0.5 s.
    /// </summary>
    void ShowDraw()
    {
        shuffle.SetActive(false);
        draw.SetActive(true);

        float oldY = draw.transform.localPosition.y;

        draw.transform.localPosition = new Vector2(draw.transform.localPosition.x, draw.transform.localPosition.y - 1000);
        LeanTween.moveLocalY(draw, oldY, 0.5f).setDelay(1.5f);
    }

    void HideDraw()
    {
        draw.SetActive(false);
    }

    public void TestCard()
    {
        print("Test Card");
        DeployCard();
    }

    /// <summary>
    /// Set to the pick count in SetUpCard and counted down by CheckAndShowLastText.
    /// </summary>
    int countForShowLastText = 0;
    /// <summary>
    /// Each call counts one. When the count reaches 0 or less, it shows the closing prompt, sizes
    /// the content and shows CreateCardContent's next button, moves that button to last sibling so
    /// it draws on top, and deactivates this panel.
    /// </summary>
    public void CheckAndShowLastText()
    {
        countForShowLastText--;

        if (countForShowLastText <= 0)
        {
            if (NLocalization.CheckLanguage() == SystemLanguage.Thai)
            {
                header.text = "เลื่อนดูข้อมูลไพ่ ข้างล่าง";
            }
            else
            {
                header.text = "View the cards information below";
            }

            CreateCardContent.Instance.SetSize();

            CreateCardContent.Instance.buttonNext.SetActive(true);

            CreateCardContent.Instance.buttonNext.transform.SetAsLastSibling();

            this.gameObject.SetActive(false);
        }
    }
}
