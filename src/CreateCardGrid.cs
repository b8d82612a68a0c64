/*
 * Fills this object with one Cards prefab per CreateCards entry, copying sprite and index so that
 * Cards.ShowCard opens that card's details.
 */
using UnityEngine;

public class CreateCardGrid : MonoBehaviour
{
    public GameObject cardPrefab;

    // Use this for initialization
    void Start ()
    {
        CreateCards.Instance.CardNewDataList.ForEach((cardData) => 
        {
            GameObject card = Instantiate(cardPrefab, this.gameObject.transform);

            Cards cardImage = card.GetComponent<Cards>();

            cardImage.image.sprite = cardData.sprite;
            cardImage.index = cardData.index;
        });
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
