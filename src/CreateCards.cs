/*
 * Parses a TextAsset into CardNewDataList, one card per line with fields split by ##. The first
 * instance parses in Awake and is kept across scene loads, while any later copy destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreateCards : MonoBehaviour
{
    public TextAsset cardsData;

    public static CreateCards Instance;

    public List<CardNewData> CardNewDataList = new List<CardNewData>();

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            Instance.Init();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Init()
    {
        List<string> cardList = NFile.TextAssetToList(cardsData);

        for (int i = 0; i < cardList.Count; i++)
        {
            string[] splitstr = { "##" };
            string[] splitstr2 = { "," };
            string[] splitstr3 = { "/" };

            string[] cardArr = cardList[i].Split(splitstr, System.StringSplitOptions.None);

            CardNewData card = new CardNewData();

            // Field 0 is both the numeric index and the sprite name under Resources/card;
            // int.Parse throws if it is not a number.
            card.sprite = Resources.Load<Sprite>("card/" + cardArr[0]);

            card.index = int.Parse(cardArr[0]);
            card.name = cardArr[1];
            card.des = cardArr[3];

            // Fields 1, 3, 4, 6, 8, 9 and 10 are read; fields 2, 5 and 7 are not used.
            SetCardType(card, cardArr[4]);

            card.element = cardArr[6];
            card.elementImage = Resources.Load<Sprite>("pack/" + cardArr[6]);
            if(card.elementImage == null)
            {
                Debug.LogError("elementImage Null");
            }
            card.category = cardArr[8];

            // Fields 9 and 10 turn comma lists into lines, each ending in a newline, so a,b
            // becomes a\nb\n.
            string[] cardArr9 = cardArr[9].Split(splitstr2, System.StringSplitOptions.None);

            foreach (string des in cardArr9)
            {
                card.upRight = card.upRight + des + "\n";
            }

            string[] cardArr10 = cardArr[10].Split(splitstr2, System.StringSplitOptions.None);

            foreach (string des in cardArr10)
            {
                card.reversed = card.reversed + des + "\n";
            }



            // Each slash-separated part of field 4 loads an icon from Resources/pack. A missing
            // sprite is logged, and null is still added to the list.
            string[] icons = cardArr[4].Split(splitstr3, System.StringSplitOptions.None);

            foreach(string icon in icons)
            {
                Sprite image = Resources.Load<Sprite>("pack/" + icon);
                if (image == null)
                {
                    print(icon);

                    Debug.LogError("icons Null");
                }

                card.zodiacImages.Add(image);
            }


            

            CardNewDataList.Add(card);
        }
        
    }

    /// <summary>
    /// Two or more slash-separated parts make a zodiac card whose cardTypeDes puts each part on its
    /// own line, so x/y gives x\ny\n. A single part makes an astrology card and keeps the text
    /// unchanged.
    /// </summary>
    void SetCardType(CardNewData data, string cardArr4)
    {
        string[] splitstr3 = { "/" };

        string[] cardArr4Data = cardArr4.Split(splitstr3, System.StringSplitOptions.None);

        if(cardArr4Data.Length > 1)
        {
            data.cardType = CardNewData.CardType.zodiac;

            foreach(string des in cardArr4Data)
            {
                data.cardTypeDes = data.cardTypeDes + des + "\n";
            }
        }
        else
        {
            data.cardType = CardNewData.CardType.astrology;
            data.cardTypeDes = cardArr4Data[0];
        }
    }
}
