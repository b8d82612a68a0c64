/*
 * Menu entry for one spread type. On select, it compares the player's current card tier with
 * minCard. If allowed, it stores the spread on CardManager and loads Predict; if not, it opens the
 * card shop panel. The spread name goes to analytics in both cases.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuButton : MonoBehaviour
{
    public CardManager.SpreadType spreadtype;
    public CardManager.CardSelect minCard;
    void Start()
    {

    }
    public void OnSelect()
    {
        // Special opens every spread, gold opens every spread except special ones, silver opens
        // silver ones, and spreads marked unlock open for every tier.
        if (CardManager.Instance.cardSelect == CardManager.CardSelect.special) {
            GoPredict();
        }

        else if (CardManager.Instance.cardSelect == CardManager.CardSelect.gold &&minCard != CardManager.CardSelect.special) {
            GoPredict();
        }

        else if (CardManager.Instance.cardSelect == CardManager.CardSelect.silver && minCard == CardManager.CardSelect.silver) {
            GoPredict();
        }
        else if (minCard == CardManager.CardSelect.unlock) {
            GoPredict();
        }
        else {
            SellCardMenu.Instance.ShowPanel();
        }

        NAnalytic.SendEventCustom("SpreadType", spreadtype.ToString());
    }

    private void GoPredict() {
        CardManager.Instance.spreadType = spreadtype;
        SceneManager.LoadScene("Predict");
    }

    void Update()
    {

    }
}
