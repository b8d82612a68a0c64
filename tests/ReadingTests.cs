/*
 * Plays tarot readings and the card catalogue through the test host and checks what the screens
 * hold: the places of a spread with the picked cards' names and meanings, the one-shuffle rule
 * before drawing, opening catalogue entries, sharing a screenshot, the 78-card data, spread
 * placeholders, language-dependent titles and the saved deck choice. Most tests share Read, which
 * taps through gender, shuffle, deploy, three picks and the reveals, with waits long enough for
 * each animation. Card data is compared across CardManager.cardDataList and
 * CreateCards.CardNewDataList, whose entries line up by card number minus one.
 */
using System.IO;
using System.Linq;
using BigGustave;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ReadingTests
{
    /// <summary>Plays a reading from the menu's free spread, as a person taps it, to its last revealed card.</summary>
    static void Read()
    {
        Game.Start("Game");
        // The 4 s and 7 s waits cover the animations that follow the gender and deploy taps, so
        // later taps find the card clones in place.
        Game.Run("tap SpreadLoveWorkHealth OnSelect", "wait 0.1", "tap CardPanel SelectGender 1", "tap CardPanel ButtonNextGender", "wait 4",
            "tap CardPanel Shuffle", "wait 1.5", "tap CardPanel DeployChooseCard", "wait 7");
        // The last two picks come within 0.2 s of each other.
        Game.Run("tap Card(Clone)#0 OnSelect", "wait 0.3", "tap Card(Clone)#20 OnSelect", "wait 0.1", "tap Card(Clone)#40 OnSelect", "wait 3");
        // Three taps on clone #0, spaced 0.6 s apart, are what carries the reading through to its
        // last revealed card.
        for (int i = 0; i < 3; i++) Game.Run("tap Card(Clone)#0 OnSelect", "wait 0.6");
    }

    [Fact]
    public void AReadingListsEachPlaceWithThePickedCardAndItsMeaning()
    {
        Read();
        Assert.Equal("View the cards information below", Game.Text("Header"));
        var content = Game.Get<CreateCardContent>("Content");
        var panels = content.cardDataPanelList;
        // Picked cards' data is looked up by each spread card's NCard index into cardDataList,
        // keeping the spread's order so it can be compared to the panels one by one.
        var picked = CardPanel.Instance.cardSpreadList.Select(c => CardManager.Instance.cardDataList[c.GetComponent<NCard>().index]).ToList();
        Assert.Equal(new[] { "Love", "Work", "Health" }, panels.Select(p => p.positionName.text));
        Assert.Equal(picked.Select(c => c.nameENG), panels.Select(p => p.nameEng.text));
        Assert.Equal(picked.Select(c => c.nameTH), panels.Select(p => p.nameTH.text));
        // Each place shows the meaning for its own place: love for the first card, work for the
        // second, health for the third.
        Assert.Equal(new[] { picked[0].love, picked[1].work, picked[2].health }, panels.Select(p => p.des.text));
        Assert.All(panels, p => Assert.True(p.gameObject.activeSelf));
        // The share text holds, per card, the Thai name, the English name in brackets, the meaning
        // and a blank line; the third card is checked as an example.
        Assert.Contains(picked[2].nameTH + "(" + picked[2].nameENG + ")\n" + picked[2].health + "\n\n", content.textShare);
        // Once revealed, each card's Image shows the face sprite held in its NCard.
        Assert.All(CardPanel.Instance.cardSpreadList, c => Assert.Equal(c.GetComponent<NCard>().sprite, c.GetComponent<Image>().sprite));
        Assert.NotNull(Game.Find("ButtonNext"));
    }

    [Fact]
    public void TappingACardBeforeTheDrawStartsTheOneShuffle()
    {
        Game.Start("Predict");
        Game.Run("tap CardPanel SelectGender 0", "tap CardPanel ButtonNextGender", "wait 4");
        Assert.NotNull(Game.Find("ShuffleButton"));
        // Before a shuffle, tapping a card starts the shuffle instead of selecting it, and the
        // shuffle button gives way to the draw button.
        Assert.Contains("Sound: shuffle card", Game.Run("tap Card(Clone)#0 OnSelect", "wait 1.5"));
        Assert.Null(Game.Find("ShuffleButton"));
        Assert.NotNull(Game.Find("DrawButton"));
        // A second tap neither shuffles again nor, before the draw, selects the card.
        Assert.DoesNotContain("shuffle card", Game.Run("tap Card(Clone)#0 OnSelect", "wait 1.5"));
        Assert.False(Game.Find("Card(Clone)#0").GetComponent<NCard>().isSelect);
    }

    [Fact]
    public void ARevealedCardAndAReadingPanelOpenTheirCatalogueEntries()
    {
        Read();
        var card = Game.Get<NCard>("Card(Clone)#0");
        // Card sprite names are 1-based numbers, so subtracting one indexes the catalogue list;
        // sprite 1 maps to entry 0.
        var entry = CreateCards.Instance.CardNewDataList[int.Parse(card.sprite.name) - 1];
        Game.Run("tap Card(Clone)#0 OnSelect", "wait 0.5");
        Assert.Equal(entry.name, Game.Text("CardName"));
        // Within the 0.5 s wait the card view has slid into place at y 0.
        Assert.Equal(0, Game.Find("CardShow").transform.localPosition.y, 1);
        var panel = Game.Get<CardDataPanel>("CardDataPanel(Clone)#1");
        Game.Run("tap CardDataPanel(Clone)#1 ShowCard");
        // A reading panel's ShowCard opens the entry matching its English name.
        Assert.Equal(panel.nameEng.text, Game.Text("CardName"));
    }

    [Fact]
    public void SharingAReadingWritesTheScreenshotAndSharesItsText()
    {
        Read();
        string log = Game.Run("tap ButtonNext Share", "wait 0.1");
        string file = Path.Combine(Game.DataPath, "shared img.png");
        // The share sheet carries a fixed title, the content's share text and the path of the PNG
        // written under DataPath.
        Assert.Contains("Share sheet: Tarot Card Reading\n" + Game.Get<CreateCardContent>("Content").textShare + "\nfile: " + file, log);
        var png = Png.Open(File.ReadAllBytes(file));
        // The PNG header, read with BigGustave, must give a 720 by 1280 image.
        Assert.Equal((720, 1280), (png.Width, png.Height));
    }

    [Fact]
    public void TheCatalogueMakesATilePerCardAndATileOpensItsZodiacOrAstrology()
    {
        Game.Start("Cards");
        var tiles = Object.FindObjectsOfType(typeof(Cards)).Cast<Cards>().ToList();
        // The catalogue makes 78 tiles indexed 1 to 78, each showing the sprite whose name is its
        // index.
        Assert.Equal(Enumerable.Range(1, 78), tiles.Select(t => t.index));
        Assert.All(tiles, t => Assert.Equal(t.index.ToString(), t.image.sprite.name));

        // Tile clone #29 holds the Eight of Wands, a Zodiac card with three signs and the fire
        // element; each upright keyword ends with its own newline.
        Game.Run("tap CardTile(Clone)#29 ShowCard");
        Assert.Equal("Eight of Wands", Game.Text("CardName"));
        Assert.Equal("Zodiac", Game.Text("CardTypeTitle"));
        Assert.Equal(new[] { "aries", "leo", "sagittarius" }, Enumerable.Range(1, 3).Select(i => Game.Get<Image>("ZodiacIcon" + i).sprite.name));
        Assert.Equal("fire", Game.Get<Image>("ElementImage").sprite.name);
        Assert.Equal("movement\nskill\nenergy\n", Game.Text("Upright"));
        // Dropping the third sign of entry 30 checks that a card with fewer signs leaves the
        // unused icon slot absent.
        CreateCards.Instance.CardNewDataList[30].zodiacImages.RemoveAt(2);
        Game.Run("tap CardTile(Clone)#30 ShowCard");
        Assert.Null(Game.Find("ZodiacIcon3"));

        // Tile #0 is an Astrology card with a single planet, so only the first icon exists.
        Game.Run("tap CardTile(Clone)#0 ShowCard");
        Assert.Equal("Astrology", Game.Text("CardTypeTitle"));
        Assert.Equal("uranus", Game.Get<Image>("ZodiacIcon1").sprite.name);
        Assert.Null(Game.Find("ZodiacIcon2"));
        Assert.Equal("recklessness\nhesitation\nrisk\n", Game.Text("Reversed"));
    }

    [Fact]
    public void ThePersistentManagersKeepTheirFirstCopyAcrossScenes()
    {
        Game.Start("Game");
        var cards = CardManager.Instance;
        // Loading another scene must keep the first CardManager and NAdManager: the instance stays
        // the same object and only one of each remains.
        SceneManager.LoadScene("Cards");
        Game.Run("wait 0.1");
        Assert.Same(cards, CardManager.Instance);
        Assert.Single(Object.FindObjectsOfType(typeof(CardManager)));
        Assert.Single(Object.FindObjectsOfType(typeof(NAdManager)));
        Assert.Equal(78, CreateCards.Instance.CardNewDataList.Count);
        Assert.Equal(78, Object.FindObjectsOfType(typeof(Cards)).Length);
    }

    [Fact]
    public void TheCardDataHoldsEveryCardWithItsPictureNamesAndMeanings()
    {
        Game.Start("Cards");
        var cards = CardManager.Instance.cardDataList;
        Assert.Equal(Enumerable.Range(1, 78), cards.Select(c => c.index));
        Assert.All(cards, c => Assert.Equal(c.index.ToString(), c.sprite.name));
        Assert.All(cards, c => Assert.Equal(CreateCards.Instance.CardNewDataList[c.index - 1].name, c.nameENG));
        // Every public string field of every CardData must be non-empty; fields are found by
        // reflection, so a new string field is covered without changing the test.
        Assert.All(cards, c => Assert.All(typeof(CardData).GetFields().Where(f => f.FieldType == typeof(string)), f => Assert.NotEmpty((string)f.GetValue(c))));
    }

    [Fact]
    public void EverySpreadHasAPlaceholderPerPlaceAndTitlesFollowTheLanguage()
    {
        Game.Start("Splash");
        var manager = CardManager.Instance;
        foreach (CardManager.SpreadType spread in System.Enum.GetValues(typeof(CardManager.SpreadType)))
        {
            manager.spreadType = spread;
            // For each spread type, the spread's placeholder object has as many card slots as the
            // spread has places.
            Assert.Equal(manager.positionCardDataList.Count, manager.GetTranfromSpread().GetComponent<LoadSaveCardData>().cardList.Length);
        }
        manager.spreadType = CardManager.SpreadType.tenCards;
        // Index 9 is the tenth place of the ten-card spread, and its title follows the language
        // chosen on the splash screen.
        Assert.Equal("Conclusion", manager.GetTitle(9));
        Game.Run("tap Splash SetTH");
        Assert.Equal("บทสรุป", manager.GetTitle(9));
        // For that place GetDescription returns the card's conclusion10 text, with card 4 as a
        // sample.
        Assert.Equal(manager.cardDataList[4].conclusion10, manager.GetDescription(manager.positionCardDataList[9], manager.cardDataList[4]));
    }

    [Fact]
    public void TheChosenDeckIsReadBackAtStartAndGivesItsBack()
    {
        Game.Start("Cards");
        Assert.Equal(CardManager.CardSelect.normal, CardManager.Instance.cardSelect);
        Assert.Equal(Game.Sprite("back/normal"), CardManager.Instance.GetBackCard());
        // The deck choice is saved as a lowercase name under cardSelect and parsed back into the
        // enum on restart.
        PlayerPrefs.SetString("cardSelect", "gold");
        Game.Restart("Cards");
        Assert.Equal(CardManager.CardSelect.gold, CardManager.Instance.cardSelect);
        Assert.Equal(Game.Sprite("back/gold"), CardManager.Instance.GetBackCard());
    }
}
