/*
 * xUnit tests of the menu scene, each starting from Game.Start with no saved settings. They check
 * what the first start printed and which card backs the spreads show, and they use waits to follow
 * the timed showcase and sliding text. Restart keeps the saved settings, so repeated visits build
 * up the state that decides when the rate-us panel appears. The last tests follow taps through
 * rating, the store or mail link, and choosing a spread, which either loads Predict or slides in
 * the shop.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Reads the Image on the spread's first child; a null sprite means that spread shows no back,
    /// as for SpreadTenCards.
    /// </summary>
    static Sprite SpreadBack(string spread) => Game.Find(spread).transform.GetChild(0).GetComponent<Image>().sprite;

    [Fact]
    public void TheMenuStartsWithBacksPopupMusicAndFacebook()
    {
        string log = Game.Start("Game");
        Assert.Contains("Facebook: ActivateApp", log);
        Assert.Contains("Sound: musicbox (loop True", log);
        Assert.NotNull(Game.Find("PopupSub"));
        Assert.Equal(Game.Sprite("back/normal"), Game.Get<MenuControllerA>("Menu").backCard);
        Assert.Equal(Game.Sprite("back/normal"), SpreadBack("SpreadLoveWorkHealth"));
        Assert.Equal(Game.Sprite("back/silver"), SpreadBack("SpreadYouAndPartner"));
        Assert.Equal(Game.Sprite("back/gold"), SpreadBack("SpreadLoveTime"));
        Assert.Null(SpreadBack("SpreadTenCards"));
        Assert.Equal(-600, Game.Find("NewGameBar").transform.localPosition.x);
    }

    [Fact]
    public void TheShowcaseFlipsShuffledCardsEveryElevenSeconds()
    {
        Game.Start("Game");
        var images = Game.Get<MenuControllerA>("Menu").image;
        var cards = CardManager.Instance.cardDataList;
        var back = Game.Sprite("back/normal");
        // Indices 1 to 78 in order would mean the deck was never shuffled.
        Assert.NotEqual(Enumerable.Range(1, 78), cards.Select(c => c.index));
        Game.Run("wait 1");
        // After one second, slots 0, 2 and 4 show cards 0, 1 and 5 with backs between them. After
        // six seconds in all, the faces move to slots 1, 3 and 5 with cards 2, 3 and 4. After
        // twelve seconds the deck order has changed and slot 0 shows the new first card.
        Assert.Equal(new[] { cards[0].sprite, back, cards[1].sprite, back, cards[5].sprite, back }, images.Select(i => i.sprite));
        Game.Run("wait 5");
        Assert.Equal(new[] { back, cards[2].sprite, back, cards[3].sprite, back, cards[4].sprite }, images.Select(i => i.sprite));
        var before = cards.Select(c => c.index).ToArray();
        Game.Run("wait 6");
        Assert.NotEqual(before, cards.Select(c => c.index));
        Assert.Equal(cards[0].sprite, images[0].sprite);
    }

    [Fact]
    public void TextSpinSlidesInAnotherLineEveryEightSeconds()
    {
        Game.Start("Game");
        string shown = Game.Text("SpinText");
        Assert.Contains(shown, CardManager.Instance.desList);
        Assert.NotEqual(shown, Game.Text("SpinText2"));
        Game.Run("wait 9");
        // Compared to one decimal place: the second line has slid to x 0 and the first out to
        // -1500.
        Assert.Equal(0, Game.Find("SpinText2").transform.localPosition.x, 1);
        Assert.Equal(-1500, Game.Find("SpinText").transform.localPosition.x, 1);
        Assert.NotEqual(shown, Game.Text("SpinText2"));
    }

    [Fact]
    public void RateUsShowsOnTheThirdMenuVisit()
    {
        Game.Start("Game");
        Assert.Null(Game.Find("RatePanel"));
        // Restart keeps the saved visit count, so the panel first appears on the third start.
        Game.Restart("Game");
        Assert.Null(Game.Find("RatePanel"));
        Game.Restart("Game");
        Assert.NotNull(Game.Find("RatePanel"));
    }

    [Fact]
    public void RateUsShowsOnceItsTimerHasPassedAndNotAfterAReview()
    {
        Game.Start("Game");
        // A timer a minute in the past, in UTC ticks, is enough to bring the panel up on the very
        // next visit.
        PlayerPrefsX.SetLong("timerShow", DateTime.UtcNow.AddMinutes(-1).Ticks);
        Game.Restart("Game");
        Assert.NotNull(Game.Find("RatePanel"));
        // After a five-star submit, a passed timer no longer brings the panel back.
        Game.Run("tap RateUs RateStar 5", "tap RateUs Submit");
        PlayerPrefsX.SetLong("timerShow", DateTime.UtcNow.AddMinutes(-1).Ticks);
        Game.Restart("Game");
        Assert.Null(Game.Find("RatePanel"));
    }

    /// <summary>
    /// Three visits, the first on a fresh folder, bring the rate-us panel up.
    /// </summary>
    static void ShowRateUs()
    {
        Game.Start("Game");
        Game.Restart("Game");
        Game.Restart("Game");
    }

    [Fact]
    public void StarsLightUpAndFourOrMoreOpenTheStorePage()
    {
        ShowRateUs();
        Assert.False(Game.Get<Button>("Submit").interactable);
        Game.Run("tap RateUs RateStar 4");
        var review = Game.Get<NReview>("RateUs");
        // The number of stars showing the active sprite must equal the rating tapped.
        Assert.Equal(4, review.startList.Count(s => s.sprite == review.activeStar));
        Assert.True(Game.Get<Button>("Submit").interactable);
        // The store link is built from the stub's fixed Application.identifier.
        Assert.Contains("OpenURL: market://details?id=com.example.tarotreading", Game.Run("tap RateUs Submit"));
        Assert.Null(Game.Find("RatePanel"));
    }

    [Fact]
    public void ALowRatingOpensAFeedbackMail()
    {
        ShowRateUs();
        string log = Game.Run("tap RateUs RateStar 3", "tap RateUs Submit");
        Assert.Contains("OpenURL: mailto:feedback@studio.example?subject=%E0%B8", log);
        Assert.Contains("%20", log);
        Assert.DoesNotContain("+", log);
    }

    [Fact]
    public void ASpreadTheDeckAllowsOpensPredictAndAnotherOpensTheShop()
    {
        Game.Start("Game");
        // This spread keeps the game in the Game scene and slides the shop to y 0 instead.
        Game.Run("tap SpreadLoveTime OnSelect", "tap NewGameBar ShowNetwork", "wait 0.5");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(0, Game.Find("Shop").transform.localPosition.y, 1);
        // The wait lets the scene load, which the stub's LoadScene holds until the next frame.
        Game.Run("tap SpreadLoveWorkHealth OnSelect", "wait 0.1");
        Assert.Equal("Predict", SceneManager.GetActiveScene().name);
        Assert.Equal(CardManager.SpreadType.loveWorkHealth, CardManager.Instance.spreadType);
        Assert.Equal("Gender", Game.Text("Header"));
    }
}
