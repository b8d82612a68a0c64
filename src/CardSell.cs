/*
 * Represents one card-back style for sale. Start marks the normal style unlocked. Select starts
 * the matching IAPManager purchase when the style is locked, or otherwise records it as the chosen
 * style. SetOutline clears the price of an unlocked style and outlines the chosen one in green.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardSell : MonoBehaviour
{
    public Outline outline;
    public CardManager.CardSelect type;

    public Text price;

    public GameObject tryFree;

    // Use this for initialization
    void Start ()
    {
        PlayerPrefsX.SetBool("unlock" + CardManager.CardSelect.normal.ToString(), true);

        SetOutline();
    }

    public void Select()
    {
        // Unlock flags are PlayerPrefsX bools named unlock plus the type name. Normal has no
        // purchase branch and relies on Start setting its flag.
        if (PlayerPrefsX.GetBool("unlock" + type.ToString(), false) == false)
        {
            if(type == CardManager.CardSelect.silver)
            {
               IAPManager.Instance.BuyHC1();
            }
            else if(type == CardManager.CardSelect.gold)
            {
               IAPManager.Instance.BuyHC2();
            }
            else if(type == CardManager.CardSelect.special)
            {
                IAPManager.Instance.BuySub();
            }
            return;
        }

        CardManager.Instance.cardSelect = type;

        PlayerPrefs.SetString("cardSelect", CardManager.Instance.cardSelect.ToString());

        SellCardMenu.Instance.OnSelect();
    }

    public void SetOutline()
    {
        if (PlayerPrefsX.GetBool("unlock" + type.ToString(), false) == true)
        {
            price.text = string.Empty;
        }

        outline.effectColor = new Color32(255, 255, 255, 255);
        // Falls back to the current CardManager choice when no selection is stored.
        string have = PlayerPrefs.GetString("cardSelect", CardManager.Instance.cardSelect.ToString());
        if (have == type.ToString())
        {
            outline.effectColor = new Color32(0, 255, 86, 255);
        }
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
