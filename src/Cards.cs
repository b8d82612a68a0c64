using UnityEngine;
using UnityEngine.UI;

public class Cards : MonoBehaviour
{
    public Image image;
    public int index;

    // Use this for initialization
    void Start ()
    {
		
	}

    /// <summary>
    /// Opens the catalogue detail for this card's 1-based index.
    /// </summary>
    public void ShowCard()
    {
        CardShow.Instance.ShowCard(index);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
