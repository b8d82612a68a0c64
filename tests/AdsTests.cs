/*
 * xUnit tests that start the game with Game.Start, which gives each test a fresh data folder, then
 * drive it with player commands through Game.Run or call it directly inside Game.Capture, and
 * check what was printed. Because the stub engine prints every ad, Java and device call instead of
 * making it, the tests count and match those log lines. Game.Start must come first in each test,
 * since it sets up the data folder and scene that later commands act on.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AdsTests
{
    /// <summary>
    /// Counts interstitial shows on either network: a Unity Ads show with an empty placement name
    /// or an AdMob interstitial.
    /// </summary>
    static int Shows(string log) => Regex.Matches(log, "Unity Ads: Show ''|AdMob: show InterstitialAd").Count;

    [Fact]
    public void AnInterstitialComesOnTheThirdCallOnceThirtySecondsPassedOrWhenForced()
    {
        // Each pass deletes the previous data folder and starts clean, and every start must leave
        // isTest off.
        for (int i = 0; i < 10; i++)
        {
            Game.Start("Game");
            Assert.False(AdManagerUnity.Instance.isTest);
        }
        // Traced: calls one and two show nothing and call three shows one ad. Calls four to six,
        // only fractions of a second later, show none. The two forced buttons then show one each.
        Assert.Equal(0, Shows(Game.Run("tap NAdManager NShowAds", "tap NAdManager NShowAds")));
        Assert.Equal(1, Shows(Game.Run("tap NAdManager NShowAds", "wait 0.1")));
        Assert.Equal(0, Shows(Game.Run("tap NAdManager NShowAds", "tap NAdManager NShowAds", "tap NAdManager NShowAds", "wait 0.1")));
        Assert.Equal(1, Shows(Game.Run("tap AdsButton ShowAdsInter", "wait 0.1")));
        Assert.Equal(1, Shows(Game.Run("tap BrowserButton ShowAds", "wait 0.1")));
    }

    [Fact]
    public void NoAdShowsOnceAdsAreRemoved()
    {
        Game.Start("Game");
        // Set after Start, so the flag sits in the new data folder that the game reads from then
        // on.
        PlayerPrefsX.SetBool("isRemoveAds", true);
        string log = Game.Run("tap AdsButton ShowAdsInter", "tap NAdManager ShowAdmodInter", "tap NAdManager ShowAdmobBanner", "wait 0.1");
        Assert.Equal(0, Shows(log));
        Assert.DoesNotContain("BannerView", log);
    }

    [Fact]
    public void RewardedVideosAlternateNetworksAndRewardWhenTheAdFinishes()
    {
        Game.Start("Cards");
        int rewards = 0;
        // The first rewarded call goes to AdMob and pays at once (rewards 1). The second goes to
        // Unity Ads, pauses time (timeScale 0) and pays only after a frame passes (rewards 2,
        // timeScale 1).
        Assert.Contains("AdMob: show RewardBasedVideoAd", Game.Capture(() => NAdManager.Instance.SwitchAdsReward(() => rewards++)));
        Assert.Equal(1, rewards);
        Assert.Contains("Unity Ads: Show 'rewardedVideo'", Game.Capture(() => NAdManager.Instance.SwitchAdsReward(() => rewards++)));
        Assert.Equal(1, rewards);
        Assert.Equal(0, Time.timeScale);
        Game.Run("wait 0.1");
        Assert.Equal(2, rewards);
        Assert.Equal(1, Time.timeScale);
        // Two Unity rewarded shows back to back must still leave time running afterwards.
        Game.Run("tap NAdManager ShowAdRewardUnity", "tap NAdManager ShowAdRewardUnity", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheBannerIsRequestedAndDestroyed()
    {
        Game.Start("Cards");
        string log = Game.Run("tap NAdManager ShowAdmobBanner", "tap NAdManager DisBannerAdmob");
        Assert.Contains("AdMob: load BannerView ca-app-pub-*/*", log);
        Assert.Contains("AdMob: destroy banner ca-app-pub-*/*", log);
    }

    [Fact]
    public void EventsGoThroughTheAnswersBridgeLookedUpOnce()
    {
        Game.Start("Game");
        string log = Game.Run("tap SpreadLoveTime OnSelect", "tap SpreadYouAndPartner OnSelect");
        Assert.Contains("Java: new com.crashlytics.android.answers.CustomEvent(SpreadType)", log);
        Assert.Contains("Java: com.crashlytics.android.answers.CustomEvent.putCustomAttribute(value, youAndPartner)", log);
        Assert.Equal(2, Regex.Matches(log, @"Answers\.getInstance\(\)\.logCustom\(com\.crashlytics\.android\.answers\.CustomEvent\)").Count);
        // The stub's CallStatic names the object it returns class.method(), so each logCustom
        // prints as ...Answers.getInstance().logCustom(...). The lookup itself prints a line
        // ending in Answers.getInstance(), and allowing at most one such line means it was made
        // once at most.
        Assert.True(Regex.Matches(log, @"Answers\.getInstance\(\)\n").Count <= 1);
    }
}
