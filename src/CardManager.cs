/*
 * Parses the card text into CardData objects once, keeps the chosen deck and spread, and answers
 * lookups for the reading screens. A spread's places are CardData field names:
 * positionCardDataList gives the current spread's row, GetDescription reads that field of a card
 * by reflection, and GetTitle turns a row entry into a Thai or English heading. Init restores the
 * deck choice from PlayerPrefs, and Shuffle reorders cardDataList in place.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Persistent singleton holding the 78 cards' meanings, the chosen deck and the chosen spread; later
/// copies destroy themselves.
/// </summary>
public class CardManager : MonoBehaviour
{
    public enum CardSelect
    {
        normal,
        unlock,
        silver,
        gold,
        special
    }

    /// <summary>
    /// One value per spread; each reads the CardData fields that SpreadPlaces lists for it.
    /// </summary>
    public enum SpreadType
    {
        /// <summary>
        /// These values, 0 to 3, index both the SpreadPlaces rows and spreadList, so all three must
        /// stay in this order.
        /// </summary>
        tenCards,
        loveWorkHealth,
        youAndPartner,
        loveTime
    }

    /// <summary>
    /// Every entry must name a public string field of CardData and be a key of PlaceTitles; for an
    /// unknown name GetField returns null, and GetValue on it then throws.
    /// </summary>
    static readonly string[][] SpreadPlaces =
    {
        new[] { "present1", "influences2", "possibleOutcome3", "past4", "immediatePast5", "immediateFuture6", "solveProblems7", "surroundings8", "hopes9", "conclusion10" },
        new[] { "love", "work", "health" },
        new[] { "loveYou", "lovePartner" },
        new[] { "lovePast", "lovePresent", "loveFuture" },
    };

    /// <summary>
    /// Each place's title in Thai, then in English.
    /// </summary>
    static readonly Dictionary<string, string[]> PlaceTitles = new Dictionary<string, string[]>
    {
        { "present1", new[] { "ปัจจุบัน", "The Present" } },
        { "influences2", new[] { "อิทธิพลที่มีผล", "Influences" } },
        { "possibleOutcome3", new[] { "ผลที่อาจเกิดขึ้น", "Possible Outcome" } },
        { "past4", new[] { "อดีต", "The Past" } },
        { "immediatePast5", new[] { "อดีตที่เพิ่งผ่านมา", "Recent Past" } },
        { "immediateFuture6", new[] { "อนาคตอันใกล้", "Near Future" } },
        { "solveProblems7", new[] { "ทางแก้ปัญหา", "Solving Problems" } },
        { "surroundings8", new[] { "สิ่งรอบตัว", "Surroundings" } },
        { "hopes9", new[] { "ความหวัง", "Hopes" } },
        { "conclusion10", new[] { "บทสรุป", "Conclusion" } },
        { "love", new[] { "ความรัก", "Love" } },
        { "work", new[] { "การงาน", "Work" } },
        { "health", new[] { "สุขภาพ", "Health" } },
        { "loveYou", new[] { "ตัวคุณ", "You" } },
        { "lovePartner", new[] { "คนรักของคุณ", "Your Partner" } },
        { "lovePast", new[] { "ความรักในอดีต", "Love in the Past" } },
        { "lovePresent", new[] { "ความรักในปัจจุบัน", "Love Now" } },
        { "loveFuture", new[] { "ความรักในอนาคต", "Love to Come" } },
    };

    public static CardManager Instance;

    /// <summary>
    /// One line a card: index, then CardData's text fields in order, split by "##".
    /// </summary>
    public TextAsset cardData;

    /// <summary>
    /// Deck backs: normal, silver, gold, special.
    /// </summary>
    public Sprite[] backCardSprite;

    /// <summary>
    /// One layout prefab per SpreadType, each with LoadSaveCardData holding a placeholder per place.
    /// </summary>
    public GameObject[] spreadList;

    public string[] desList;

    public CardSelect cardSelect = CardSelect.normal;
    public SpreadType spreadType;

    public List<CardData> cardDataList = new List<CardData>();

    public List<string> positionCardDataList
    {
        // Returns a new copy each time, so callers can change the list without touching
        // SpreadPlaces.
        get { return new List<string>(SpreadPlaces[(int)spreadType]); }
    }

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
            // Destroys the whole later object, not just this component.
            Destroy(gameObject);
        }
    }

    private void Init()
    {
        // Reads back the enum name saved under cardSelect; with nothing saved, it parses normal.
        cardSelect = (CardSelect)System.Enum.Parse(typeof(CardSelect), PlayerPrefs.GetString("cardSelect", CardSelect.normal.ToString()));

        foreach (string line in NFile.TextAssetToList(cardData))
        {
            // StringSplitOptions.None keeps empty columns, so 3##a####b splits into 3, a, an empty
            // string and b, and each column keeps its position.
            string[] cardArr = line.Split(new[] { "##" }, System.StringSplitOptions.None);

            CardData card = new CardData();
            card.index = int.Parse(cardArr[0]);
            // Uses the raw index text, so a first column of 12 loads card/12.
            card.sprite = Resources.Load<Sprite>("card/" + cardArr[0]);

            int i = 1;
            // Only string fields take a column, in the order GetFields lists them; i starts at 1
            // because column 0 is the index.
            foreach (FieldInfo field in typeof(CardData).GetFields())
            {
                if (field.FieldType == typeof(string))
                {
                    field.SetValue(card, cardArr[i++]);
                }
            }
            cardDataList.Add(card);
        }
    }

    public void Shuffle()
    {
        // This is a Fisher-Yates shuffle. i runs from the last index down to 1, and Unity's int
        // Random.Range excludes its maximum, so j falls in 0 to i inclusive. With three cards
        // there are two swaps, at i = 2 and then i = 1.
        for (int i = cardDataList.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            CardData card = cardDataList[i];
            cardDataList[i] = cardDataList[j];
            cardDataList[j] = card;
        }
    }

    public string GetDescription(string place, CardData card)
    {
        return (string)typeof(CardData).GetField(place).GetValue(card);
    }

    public string GetTitle(int index)
    {
        // With spreadType youAndPartner, index 1 picks lovePartner and so Your Partner or its Thai
        // title; an index past the row's end throws.
        string[] titles = PlaceTitles[positionCardDataList[index]];
        return NLocalization.CheckLanguage() == SystemLanguage.Thai ? titles[0] : titles[1];
    }

    public Sprite GetBackCard()
    {
        switch (cardSelect)
        {
            case CardSelect.silver:
                return backCardSprite[1];
            case CardSelect.gold:
                return backCardSprite[2];
            case CardSelect.special:
                return backCardSprite[3];
            // normal and unlock both fall through to the first back.
            default:
                return backCardSprite[0];
        }
    }

    public GameObject GetTranfromSpread()
    {
        return spreadList[(int)spreadType];
    }
}
