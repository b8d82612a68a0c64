// The scenes and prefabs of the game, built in code with the scripts' components and their fields set
// as the scene files would set them. This is the host's part; it sets no unlock and no subscription.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code: Build makes a root Canvas, hands it to the builder for that
/// scene name, which hangs the scene's objects under it, and then adds the manager objects whatever
/// the name was. The helpers each make one named child: Obj makes a bare object, and Label, Img and
/// ButtonLabel build on it, so every builder parents and activates objects the same way. Prefab
/// parts (spread layouts, the drawn card, the reading panel, the grid tile) are built as loose
/// objects and passed to Engine.Prefab, and the scripts' fields keep what it returns.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The name is matched exactly, case included, against the five cases; Player.Start passes its
    /// command-line argument or Splash.
    /// </summary>
    public static void Build(string scene)
    {
        // Made first so every builder receives the same root as its canvas parameter.
        var canvas = Obj("Canvas");
        switch (scene)
        {
            case "Splash": Splash(canvas); break;
            case "Game": Game(canvas); break;
            case "Predict": Predict(canvas); break;
            case "Cards": Cards(canvas); break;
            case "SpriteUnPack": Obj("SpriteUnPack", canvas).AddComponent<NSpriteUnPack>(); break;
            // An unknown name still gets the Canvas and the managers, so the scene is built empty
            // rather than not at all.
            default: Debug.LogError("No scene named " + scene); break;
        }
        // Runs after the scene's own objects for every name; if CardManager.Instance is still set
        // when the new CardManager's Awake runs, that Awake destroys the new copy, and the first
        // copy's deck choice and card list carry over.
        Managers();
    }

    /// <summary>
    /// With no parent the object is a scene root; worldPositionStays false means later
    /// localPosition values are taken relative to the parent as given, and the active state is set
    /// only after parenting.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, string sprite = null)
    {
        var i = Obj(name, parent).AddComponent<Image>();
        // With no path the Image keeps no sprite; Resources.Load gives null when no asset matches,
        // which leaves the sprite unset the same way.
        if (sprite != null) i.sprite = Resources.Load<Sprite>(sprite);
        return i;
    }

    static Text ButtonLabel(string name, GameObject parent, string text)
    {
        var t = Label(name, parent, text);
        // The Button sits on the Text's own object, so a Player tap on this name searches the
        // Text, the Button and any script added afterwards, one component at a time, for the
        // method.
        t.gameObject.AddComponent<Button>();
        return t;
    }

    static void Managers()
    {
        var cards = Obj("CardManager").AddComponent<CardManager>();
        cards.cardData = Resources.Load<TextAsset>("cardData");
        // The order matters: GetBackCard returns index 0 for normal and unlock, 1 for silver, 2
        // for gold and 3 for special.
        cards.backCardSprite = new[] { "normal", "silver", "gold", "special" }.Select(b => Resources.Load<Sprite>("back/" + b)).ToArray();
        cards.desList = new[] { "Let the cards speak to you", "One shuffle, one question", "Pick with your left hand", "A reading a day" };
        // GetTranfromSpread indexes this by (int)SpreadType, so the order must follow the enum:
        // tenCards 0, loveWorkHealth 1, youAndPartner 2, loveTime 3. Each layout's place count,
        // 10, 3, 2 and 3, equals the length of that spread's row in SpreadPlaces.
        cards.spreadList = new[]
        {
            Spread("TenCardsSpread", (-150, 0, 0), (-150, 0, 90), (-150, 250, 0), (-350, 0, 0), (-150, -250, 0), (50, 0, 0), (300, -375, 0), (300, -125, 0), (300, 125, 0), (300, 375, 0)),
            Spread("LoveWorkHealthSpread", (-250, 0, 0), (0, 0, 0), (250, 0, 0)),
            Spread("YouAndPartnerSpread", (-150, 0, 0), (150, 0, 0)),
            Spread("LoveTimeSpread", (-250, 0, 0), (0, 0, 0), (250, 0, 0)),
        };
        // CreateCards gets its own text asset, cards, which is separate from CardManager's
        // cardData.
        Obj("CreateCards").AddComponent<CreateCards>().cardsData = Resources.Load<TextAsset>("cards");
        Obj("NAdManager").AddComponent<NAdManager>();
    }

    /// <summary>A spread layout prefab: one hidden placeholder per place, at its position and angle.</summary>
    static GameObject Spread(string name, params (float x, float y, float angle)[] places)
    {
        // The root carries LoadSaveCardData, whose cardList holds the placeholders in place order.
        var root = Obj(name);
        root.AddComponent<LoadSaveCardData>().cardList = places.Select((p, i) =>
        {
            // Select's index is zero-based, so the names run from Place1 to PlaceN.
            var place = Img("Place" + (i + 1), root, "back/normal").gameObject;
            place.transform.localPosition = new Vector3(p.x, p.y, 0);
            // The angle is a z rotation in the canvas plane; in TenCardsSpread, places 1 and 2
            // share (-150, 0) and the second is turned 90 degrees, so it lies across the first.
            place.transform.localEulerAngles = new Vector3(0, 0, p.angle);
            return place;
        }).ToArray();
        // spreadList stores what Engine.Prefab returns, not root itself.
        return Engine.Prefab(root);
    }

    static void Splash(GameObject canvas)
    {
        // The flags are canvas children, not children of the Splash object, and are handed to the
        // Splash script as th and eng.
        var splash = Obj("Splash", canvas).AddComponent<Splash>();
        splash.th = Img("FlagTH", canvas, "UITexture/flagTH");
        splash.eng = Img("FlagENG", canvas, "UITexture/flagENG");
        // Each Localized text starts empty. NButtonLocalization's Start then fills it from
        // NLocalization.CheckLanguage: Thai gets the Thai string and every other language gets the
        // English one.
        Localized("Title", canvas, "ไพ่ยิปซี", "Tarot Reading");
        Localized("Privacy", canvas, "นโยบายความเป็นส่วนตัว", "Privacy Policy");
        // The loading and device-language labels sit on the canvas beside the scripts that hold
        // them, not under them.
        Obj("EnterController", canvas).AddComponent<EnterController>().loading = Label("Loading", canvas);
        Obj("TestLanguage", canvas).AddComponent<TestLanguage>().UI = Label("DeviceLanguage", canvas);
        // HoldButton has no Button component, only its Text and FingerButton.
        Label("HoldButton", canvas, "Hold").gameObject.AddComponent<FingerButton>();
    }

    static void Localized(string name, GameObject parent, string th, string eng)
    {
        var text = Label(name, parent).gameObject.AddComponent<NButtonLocalization>();
        text.textTH = th;
        text.textENG = eng;
    }

    static void Game(GameObject canvas)
    {
        var bar = Obj("NewGameBar", canvas);
        // Set after parenting, so (300, 500) is relative to the canvas.
        bar.transform.localPosition = new Vector3(300, 500, 0);
        bar.AddComponent<NNewGame>();

        var menu = Obj("Menu", canvas).AddComponent<MenuControllerA>();
        // Six images, Showcase1 to Showcase6, are children of the menu; shake is the first of
        // them.
        menu.image = Enumerable.Range(1, 6).Select(i => Img("Showcase" + i, menu.gameObject, "back/normal")).ToArray();
        menu.shake = menu.image[0].gameObject;
        menu.popupSub = Obj("PopupSub", canvas);
        ButtonLabel("SubscribeButton", menu.popupSub, "Try the special deck free");

        var spin = Obj("TextSpin", canvas).AddComponent<TextSpin>();
        spin.spinText = Label("SpinText", spin.gameObject);
        spin.spinText2 = Label("SpinText2", spin.gameObject);

        var spreads = Obj("MenuButtons", canvas);
        spreads.AddComponent<SelectType>();
        // Each button pairs a spread with a minCard value; the object is named Spread plus the
        // given name, such as SpreadLoveTime.
        SpreadButton(spreads, "LoveWorkHealth", CardManager.SpreadType.loveWorkHealth, CardManager.CardSelect.unlock);
        SpreadButton(spreads, "YouAndPartner", CardManager.SpreadType.youAndPartner, CardManager.CardSelect.silver);
        SpreadButton(spreads, "LoveTime", CardManager.SpreadType.loveTime, CardManager.CardSelect.gold);
        SpreadButton(spreads, "TenCards", CardManager.SpreadType.tenCards, CardManager.CardSelect.special);

        // PlayButton carries NAnimationButton and NStartPos beside its Button and Text.
        var play = ButtonLabel("PlayButton", canvas, "Play").gameObject;
        play.AddComponent<NAnimationButton>();
        play.AddComponent<NStartPos>();
        ButtonLabel("ShopButton", canvas, "Decks").gameObject.AddComponent<NClickButton>();
        ButtonLabel("AdsButton", canvas, "Watch").gameObject.AddComponent<ShowAds>();
        ButtonLabel("BrowserButton", canvas, "More").gameObject.AddComponent<BrowserController>();

        var shop = Obj("Shop", canvas).AddComponent<SellCardMenu>();
        shop.textTryFree = Label("ShopTryFree", shop.gameObject, "Try free for 3 days").gameObject;
        shop.restore = ButtonLabel("Restore", shop.gameObject, "Restore").gameObject;
        // The decks follow CardSelect order without unlock: normal, silver, gold, special.
        shop.cardsells = new[] { ("DeckNormal", CardManager.CardSelect.normal), ("DeckSilver", CardManager.CardSelect.silver), ("DeckGold", CardManager.CardSelect.gold), ("DeckSpecial", CardManager.CardSelect.special) }
            .Select(deck => Deck(shop.gameObject, deck.Item1, deck.Item2)).ToList();

        var iap = Obj("IAPManager", canvas).AddComponent<IAPManager>();
        // RemoveAdsButton starts active and AdsRemoved starts inactive; IAPManager gets both as a
        // two-element array in that order.
        iap.adsButton = new[] { Obj("RemoveAdsButton", canvas), Obj("AdsRemoved", canvas, false) };
        // The popup starts inactive; NPopup.Show activates it and plays the bubble tween.
        iap.iapPopup = Obj("IAPPopup", canvas, false).AddComponent<NPopup>();
        Label("IAPPopupText", iap.iapPopup.gameObject, "Unlock every deck");

        var review = Obj("RateUs", canvas).AddComponent<NReview>();
        review.isTest = false;
        review.counterShow = 3;
        review.timerShow = 60;
        review.mainPanel = Obj("RatePanel", canvas, false);
        review.activeStar = Resources.Load<Sprite>("UITexture/starActive");
        review.disableStar = Resources.Load<Sprite>("UITexture/starDisable");
        // All five stars, Star1 to Star5, start on the same disabled sprite that is loaded into
        // disableStar.
        review.startList = Enumerable.Range(1, 5).Select(i => Img("Star" + i, review.mainPanel, "UITexture/starDisable")).ToList();
        review.t_submit = ButtonLabel("Submit", review.mainPanel, "Submit");
        review.t_submit.GetComponent<Button>().interactable = false;

        var waiting = Obj("Waiting", canvas).AddComponent<NWaiting>();
        // The overlay starts hidden; ShowWaiting and HideWaiting toggle only the overlay, while
        // the Waiting object itself stays active.
        waiting.overlay = Label("WaitingText", waiting.gameObject, "Please wait").gameObject;
        waiting.overlay.SetActive(false);
    }

    static void SpreadButton(GameObject parent, string name, CardManager.SpreadType spread, CardManager.CardSelect minCard)
    {
        var button = Obj("Spread" + name, parent).AddComponent<MenuButton>();
        button.spreadtype = spread;
        button.minCard = minCard;
        // The card image inside each button is tagged card and has no sprite set.
        Img("Card", button.gameObject).gameObject.tag = "card";
        Label("Title", button.gameObject, name);
    }

    static CardSell Deck(GameObject shop, string name, CardManager.CardSelect type)
    {
        // CardSelect's ToString gives the enum name, so gold loads back/gold, the same path
        // Managers loads; CardSell and Outline go on the Image's own object.
        var deck = Img(name, shop, "back/" + type).gameObject.AddComponent<CardSell>();
        deck.type = type;
        deck.outline = deck.gameObject.AddComponent<Outline>();
        deck.price = Label("Price", deck.gameObject);
        deck.tryFree = Obj("TryFree", deck.gameObject);
        return deck;
    }

    static void Predict(GameObject canvas)
    {
        var header = Label("Header", canvas);
        var panel = Obj("CardPanel", canvas).AddComponent<CardPanel>();
        var p = panel.gameObject;
        panel.header = header;
        panel.i_female = Img("Female", p);
        panel.i_male = Img("Male", p);
        panel.b_genderNext = ButtonLabel("GenderNext", p, "Next").gameObject;
        // The age dropdown, profile Next and Draw start inactive, while the gender images, gender
        // Next and Shuffle start active.
        panel.ageDropDown = Obj("Age", p, false).AddComponent<Dropdown>();
        panel.b_profileNext = ButtonLabel("ProfileNext", p, "Next").gameObject;
        panel.b_profileNext.SetActive(false);
        panel.left = Obj("Left", p);
        panel.right = Obj("Right", p);
        panel.topcanvas = Obj("TopCanvas", p);
        panel.cardSpread = Obj("CardSpread", p);
        panel.shuffle = ButtonLabel("ShuffleButton", p, "Shuffle").gameObject;
        panel.draw = ButtonLabel("DrawButton", p, "Draw").gameObject;
        panel.draw.SetActive(false);
        // Back and Share hang off the canvas, not the panel, so deactivating the panel object
        // leaves them showing.
        panel.backButton = ButtonLabel("BackButton", canvas, "Back").gameObject;
        panel.share = ButtonLabel("ShareButton", canvas, "Share").gameObject;

        // Built with no parent, so the card prefab is a root object; NCard.image is the same Image
        // the card shows.
        var card = Img("Card", null, "back/normal").gameObject;
        card.AddComponent<Button>();
        card.AddComponent<NCard>().image = card.GetComponent<Image>();
        panel.cardPrefab = Engine.Prefab(card);

        panel.scrollCard = Obj("ScrollCard", canvas);
        var content = Obj("Content", panel.scrollCard).AddComponent<CreateCardContent>();
        content.recContent = (RectTransform)content.transform;
        content.cardPanelPrefab = ReadingPanel();
        // ButtonNext is labelled Share and carries NNativeShare.
        content.buttonNext = ButtonLabel("ButtonNext", content.gameObject, "Share").gameObject;
        content.buttonNext.AddComponent<NNativeShare>();

        // Predict builds the same card detail view as the Cards scene.
        CardShow(canvas);
    }

    /// <summary>The reading panel prefab: position title, the card's names, its meaning and picture.</summary>
    static GameObject ReadingPanel()
    {
        var root = Obj("CardDataPanel");
        var panel = root.AddComponent<CardDataPanel>();
        panel.recPanel = (RectTransform)root.transform;
        panel.recPanel.sizeDelta = new Vector2(640, 200);
        panel.image = Img("Image", root);
        panel.positionName = Label("PositionName", root);
        panel.nameTH = Label("NameTH", root);
        panel.nameEng = Label("NameEng", root);
        panel.des = Label("Des", root);
        panel.recDes = (RectTransform)panel.des.transform;
        panel.recDes.sizeDelta = new Vector2(600, 120);
        return Engine.Prefab(root);
    }

    static void CardShow(GameObject canvas)
    {
        // The header and picture are direct children of CardShow; the texts and icons below go
        // under CardShowContent, which has the ContentSizeFitter.
        var show = Obj("CardShow", canvas).AddComponent<CardShow>();
        var g = show.gameObject;
        show.header = Label("CardName", g);
        show.image = Img("CardImage", g);
        show.scrollContent = Obj("CardShowContent", g);
        show.scrollContent.AddComponent<ContentSizeFitter>();
        var c = show.scrollContent;
        show.des = Label("Description", c);
        show.titleCardType = Label("CardTypeTitle", c);
        show.cardTypeDes = Label("CardType", c);
        show.astrologyImage = Img("AstrologyImage", c);
        show.zodiacIcons = Enumerable.Range(1, 3).Select(i => Img("ZodiacIcon" + i, c)).ToArray();
        show.cat = Label("Category", c);
        show.element = Label("Element", c);
        show.elementImage = Img("ElementImage", c);
        show.upRight = Label("Upright", c);
        show.reversed = Label("Reversed", c);
        // CloseCard gets only a Button and a Text, with no script of its own.
        ButtonLabel("CloseCard", g, "Close");
    }

    static void Cards(GameObject canvas)
    {
        // The tile is a root object whose Cards script points at its own Image; the grid keeps
        // Engine.Prefab's result as cardPrefab.
        var tile = Img("CardTile", null).gameObject;
        tile.AddComponent<Button>();
        tile.AddComponent<Cards>().image = tile.GetComponent<Image>();
        Obj("Grid", canvas).AddComponent<CreateCardGrid>().cardPrefab = Engine.Prefab(tile);
        CardShow(canvas);
    }
}
