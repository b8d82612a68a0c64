/*
 * Singleton price-card panel that starts 3000 units above its place and slides in and out with
 * LeanTween. ShowPanel first fills each card's price label from IAPController product metadata,
 * then tweens the panel to the local origin. HidePanel shows an ad and tweens the panel back up.
 */
using UnityEngine;
using System.Collections.Generic;

public class SellCardMenu : MonoBehaviour {
    public List<CardSell> cardsells;
    public static SellCardMenu Instance;
    public GameObject textTryFree;
    public GameObject restore;
    void Awake() {
        SellCardMenu.Instance = this;
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 3000, gameObject.transform.localPosition.z);
        if (restore != null) {
            restore.gameObject.SetActive(false);
        }
    }
    public void SetPrice() {
        foreach (var cardsell in cardsells) {
            // Silver and gold use the first two consumable product IDs, and special uses the first
            // subscription ID. A card of any other type keeps its current text.
            if (cardsell.type == CardManager.CardSelect.silver) {
                cardsell.price.text = IAPController.Singleton.GetAndSetProductMeta(IAPController.Singleton.comsumableIDGoogle[0]);
            }
            if (cardsell.type == CardManager.CardSelect.gold) {
                cardsell.price.text = IAPController.Singleton.GetAndSetProductMeta(IAPController.Singleton.comsumableIDGoogle[1]);
            }
            if (cardsell.type == CardManager.CardSelect.special) {
                cardsell.price.text = IAPController.Singleton.GetAndSetProductMeta(IAPController.Singleton.subIDSubscription[0]);
            }
            // This runs after the lookups, so an unlocked card always ends with a blank price.
            if (PlayerPrefsX.GetBool("unlock" + cardsell.type.ToString(), false)) {
                cardsell.price.text = string.Empty;
            }
            if (PlayerPrefsX.GetBool("isSubscription")) {
                textTryFree.SetActive(false);
            }
        }
    }
    public void ShowPanel() {
        SetPrice();
        LeanTween.moveLocal(this.gameObject, new Vector3(0, 0, 0), 0.3f);
    }
    public void HidePanel() {
        NAdManager.Instance.ShowAds(true);
        // The offset is added to the current position, so hiding from the origin puts the panel
        // back 3000 above it.
        LeanTween.moveLocal(this.gameObject, new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y + 3000, this.gameObject.transform.localPosition.z), 0.3f).setOnComplete(delegate { });
    }
    public void OnSelect() {
        SellCardMenu.Instance.cardsells.ForEach(i => i.SetOutline());
        if (MenuControllerA.Instance != null) {
            MenuControllerA.Instance.SetBackCard();
        }
    }
    // Update is called once per frame
    void Update() {
    }
}
