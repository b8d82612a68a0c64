/*
 * Checks language handling around the splash screen: choosing Thai switches texts and flag tints
 * and persists across restarts and into other scenes, and the device language applies only until a
 * language is set on the splash screen. It also checks that the loading text cycles its dots and
 * that the privacy link is passed to the URL opener.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SplashTests
{
    [Fact]
    public void ChoosingThaiSwitchesTextsAndFlagsAndIsSaved()
    {
        Game.Start("Splash");
        Assert.Equal("Tarot Reading", Game.Text("Title"));
        Game.Run("tap Splash SetTH");
        Assert.Equal("ไพ่ยิปซี", Game.Text("Title"));
        Assert.Equal(Color.white, Game.Get<Image>("FlagTH").color);
        // The unchosen flag is dimmed with a partly transparent tint.
        Assert.Equal((Color)new Color32(100, 100, 100, 190), Game.Get<Image>("FlagENG").color);
        Game.Restart("Splash");
        Assert.Equal("ไพ่ยิปซี", Game.Text("Title"));
        Game.Restart("Predict");
        Assert.Equal("เลือกเพศ", Game.Text("Header"));
    }

    [Fact]
    public void LoadingDotsRepeatAndThePrivacyLinkOpens()
    {
        Game.Start("Splash");
        Game.Run("wait 0.3");
        // Dots grow by one per step and wrap: one at 0.3 s, three at 0.7 s, one again at 1.3 s.
        Assert.Equal("กำลังโหลด.", Game.Text("Loading"));
        Game.Run("wait 0.4");
        Assert.Equal("กำลังโหลด...", Game.Text("Loading"));
        Game.Run("wait 0.6");
        Assert.Equal("กำลังโหลด.", Game.Text("Loading"));
        Assert.Contains("OpenURL: http://privacy.example/PrivacyPolicy.html", Game.Run("tap EnterController OpenPrivacy"));
    }

    [Fact]
    public void TheDeviceLanguageHoldsUntilALanguageIsChosen()
    {
        var culture = CultureInfo.CurrentUICulture;
        try
        {
            // The UI culture is set to Thai before start so the game takes it as the device
            // language.
            CultureInfo.CurrentUICulture = new CultureInfo("th-TH");
            Game.Start("Predict");
            Assert.Equal("เลือกเพศ", Game.Text("Header"));
            Game.Restart("Splash");
            Assert.Equal("Thai", Game.Text("DeviceLanguage"));
            // Once the splash screen has run, the title is English even on a Thai device, and the
            // Predict header follows that afterward.
            Assert.Equal("Tarot Reading", Game.Text("Title"));
            Game.Restart("Predict");
            Assert.Equal("Gender", Game.Text("Header"));
        }
        finally
        {
            // The culture is restored in finally so later tests do not run under Thai.
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
