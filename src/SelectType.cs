/*
 * On start, gives every object tagged "card" the back sprite that matches the minCard of its
 * MenuButton. Unlock uses backCardSprite[0], silver uses [1] and gold uses [2]; any other tier
 * keeps its current sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectType : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        SetBackCard();
    }

    private void SetBackCard()
    {
        var cards = GameObject.FindGameObjectsWithTag("card");
        for (int i = 0; i < cards.Length; i++)
        {
            // Each tagged card needs an Image and a MenuButton on itself or a parent, or these
            // lookups fail.
            if (cards[i].GetComponentInParent< MenuButton >().minCard == CardManager.CardSelect.unlock)
            {
                cards[i].GetComponent<Image>().sprite = CardManager.Instance.backCardSprite[0];
            }
            if(cards[i].GetComponentInParent<MenuButton>().minCard == CardManager.CardSelect.silver)
            {
                cards[i].GetComponent<Image>().sprite = CardManager.Instance.backCardSprite[1];
            }
            if (cards[i].GetComponentInParent<MenuButton>().minCard == CardManager.CardSelect.gold)
            {
                cards[i].GetComponent<Image>().sprite = CardManager.Instance.backCardSprite[2];
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
