/*
 * Exercises the in-app shop through the Unity Purchasing test store: prices on deck tiles, a
 * declined purchase, completed purchases of decks and a subscription, receipt checks at start,
 * restore, and the once-a-day purchase popup. Purchases are completed with
 * UnityPurchasing.CompletePurchaseByTest, and results are read back from PlayerPrefs keys,
 * CardManager's chosen deck and each CardSell tile's outline color and price text. OpenMenu waits
 * 0.1 s after start so the store has initialized before the shop is read.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Store product ids for the silver deck, gold deck and subscription, matched against log lines
    /// and used for test purchases.
    /// </summary>
    const string Silver = "tarotcard.reading.dailyhoroscope.hc1";
    const string Gold = "tarotcard.reading.dailyhoroscope.hc2";
    const string Subscription = "tarotcard.reading.dailyhoroscope.sub";
    /// <summary>
    /// Outline color of the chosen deck tile; the other tiles checked here use white.
    /// </summary>
    static readonly Color Chosen = new Color32(0, 255, 86, 255);

    static CardSell Deck(string name) => Game.Get<CardSell>(name);

    static void OpenMenu()
    {
        Game.Start("Game");
        Game.Run("wait 0.1");
    }

    [Fact]
    public void TheShopShowsTheStorePricesAndNoneForTheFreeDeck()
    {
        OpenMenu();
        // The free deck shows no price; paid decks show the store's price strings.
        Assert.Equal("", Deck("DeckNormal").price.text);
        Assert.Equal("$0.99", Deck("DeckSilver").price.text);
        Assert.Equal("$1.99", Deck("DeckGold").price.text);
        Assert.Equal("$2.99", Deck("DeckSpecial").price.text);
        // The free deck is chosen by default.
        Assert.Equal(Chosen, Deck("DeckNormal").outline.effectColor);
        Assert.NotNull(Game.Find("ShopTryFree"));
    }

    [Fact]
    public void ALockedDeckAsksTheStoreAndStaysLockedUnpaid()
    {
        OpenMenu();
        // Tapping a locked deck starts a purchase, which the test store declines.
        string log = Game.Run("tap DeckSilver Select", "wait 0.1");
        Assert.Contains("Purchasing product asychronously: '" + Silver + "'", log);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: '" + Silver + "', PurchaseFailureReason: PaymentDeclined", log);
        // A declined payment leaves the deck locked, the choice unchanged and the price still
        // shown.
        Assert.False(PlayerPrefsX.GetBool("unlocksilver"));
        Assert.Equal(CardManager.CardSelect.normal, CardManager.Instance.cardSelect);
        Assert.Equal(Color.white, Deck("DeckSilver").outline.effectColor);
        Assert.Equal("$0.99", Deck("DeckSilver").price.text);
    }

    [Fact]
    public void APaidDeckIsUnlockedAndChosenAndTheNormalDeckCanBeChosenBack()
    {
        OpenMenu();
        var menu = Game.Get<MenuControllerA>("Menu");
        UnityPurchasing.CompletePurchaseByTest(Silver);
        Assert.True(PlayerPrefsX.GetBool("unlocksilver"));
        // Buying a deck also sets isRemoveAds, and the bought deck becomes the chosen one at once,
        // with its back on the menu and its price cleared.
        Assert.True(PlayerPrefsX.GetBool("isRemoveAds"));
        Assert.Equal("silver", PlayerPrefs.GetString("cardSelect"));
        Assert.Equal(Chosen, Deck("DeckSilver").outline.effectColor);
        Assert.Equal(Color.white, Deck("DeckNormal").outline.effectColor);
        Assert.Equal("", Deck("DeckSilver").price.text);
        Assert.Equal(Game.Sprite("back/silver"), menu.backCard);

        // The free deck can be chosen again; the silver tile then goes back to white.
        Game.Run("tap DeckNormal Select");
        Assert.Equal("normal", PlayerPrefs.GetString("cardSelect"));
        Assert.Equal(Chosen, Deck("DeckNormal").outline.effectColor);
        Assert.Equal(Color.white, Deck("DeckSilver").outline.effectColor);
        Assert.Equal(Game.Sprite("back/normal"), menu.backCard);
        UnityPurchasing.CompletePurchaseByTest(Gold);
        Assert.True(PlayerPrefsX.GetBool("unlockgold"));
        Assert.Equal(Game.Sprite("back/gold"), menu.backCard);
        // Silver stays unlocked after choosing normal and buying gold, so selecting it makes it
        // the chosen deck.
        Game.Run("tap DeckSilver Select");
        Assert.Equal(CardManager.CardSelect.silver, CardManager.Instance.cardSelect);
    }

    [Fact]
    public void ASubscriptionUnlocksTheSpecialDeckForEverySpread()
    {
        OpenMenu();
        UnityPurchasing.CompletePurchaseByTest(Subscription);
        // A subscription closes the subscription popup, chooses the special deck and lets the
        // ten-card spread open at the gender step.
        Assert.Null(Game.Find("PopupSub"));
        Assert.True(PlayerPrefsX.GetBool("isSubscription"));
        Assert.Equal(CardManager.CardSelect.special, CardManager.Instance.cardSelect);
        Game.Run("tap SpreadTenCards OnSelect");
        // No shop tween starts right after tapping the ten-card spread.
        Assert.False(LeanTween.isTweening(Game.Find("Shop")));
        Game.Run("wait 0.1");
        Assert.Equal(CardManager.SpreadType.tenCards, CardManager.Instance.spreadType);
        Assert.Equal("Gender", Game.Text("Header"));
    }

    [Fact]
    public void ASubscriptionReceiptAtStartSetsTheSubscriptionAndNoReceiptClearsIt()
    {
        Game.Start("Splash");
        UnityPurchasing.CompletePurchaseByTest(Subscription);
        // At start, a subscription receipt sets both isSubscription and unlockspecial; on a later
        // start PopupSub and ShopTryFree are absent.
        Game.Restart("Game");
        Game.Run("wait 0.1");
        Assert.True(PlayerPrefsX.GetBool("isSubscription"));
        Assert.True(PlayerPrefsX.GetBool("unlockspecial"));
        Game.Restart("Game");
        Game.Run("wait 0.1");
        Assert.Null(Game.Find("PopupSub"));
        Assert.Null(Game.Find("ShopTryFree"));

        // With no receipt, a saved isSubscription flag is cleared on the next start, along with
        // unlockspecial.
        Game.Start("Splash");
        PlayerPrefsX.SetBool("isSubscription", true);
        Game.Restart("Game");
        Game.Run("wait 0.1");
        Assert.False(PlayerPrefsX.GetBool("isSubscription"));
        Assert.False(PlayerPrefsX.GetBool("unlockspecial"));
    }

    [Fact]
    public void RestoreAnswersForThisPlatformOnceTheStoreIsUp()
    {
        Game.Start("Game");
        // Restore fails before the store is up; after the 0.1 s wait it reports the Linux player
        // as unsupported.
        Assert.Contains("RestorePurchases FAIL. Not initialized.", Game.Run("tap IAPManager Restore"));
        Game.Run("wait 0.1");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Game.Run("tap IAPManager Restore"));
    }

    [Fact]
    public void TheIAPPopupShowsOnceADay()
    {
        Game.Start("Game");
        Game.Run("tap IAPManager ShowPopup");
        var popup = Game.Find("IAPPopup");
        Assert.NotNull(popup);
        // Hiding the popup by hand shows that a second call the same day does not open it again.
        popup.SetActive(false);
        Game.Run("tap IAPManager ShowPopup");
        Assert.False(popup.activeSelf);
    }
}
