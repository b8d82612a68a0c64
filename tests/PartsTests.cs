/*
 * Drives shared UI pieces through the test host and checks their visible effects: button taps that
 * play a click sound and pulse the button's scale, tween helpers that shake, pop in, slide away
 * and fade objects, the hold-to-confirm finger button, and a sprite sheet unpacked into one PNG
 * per sprite. Each test starts a scene, feeds it scripted taps and waits through Game.Run, then
 * reads scale, rotation, position, alpha or the returned log text.
 */
using System.IO;
using BigGustave;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests
{
    [Fact]
    public void ButtonsBubbleAndClick()
    {
        Game.Start("Game");
        var play = Game.Find("PlayButton").transform;
        string log = Game.Run("tap PlayButton OnPointerClick", "wait 0.13");
        Assert.Contains("Sound: 3.ButtonClick", log);
        // At 0.13 s into the click the button is mid-pulse, scaled to 1.35 on x, compared to three
        // decimal places.
        Assert.Equal(1.35f, play.localScale.x, 3);
        Game.Run("wait 0.4");
        // After a further 0.4 s the pulse has finished and the scale is back at 1.
        Assert.Equal(1f, play.localScale.x, 3);
        Assert.Contains("Sound: 3.ButtonClick", Game.Run("tap ShopButton OnPointerClick"));
    }

    [Fact]
    public void TweenHelpersShakeBubbleSlideAndFadeObjects()
    {
        Game.Start("Game");
        var g = Game.Find("PlayButton");
        NLeanTween.Shake(g);
        Game.Run("wait 0.3");
        Assert.NotEqual(0f, g.transform.localEulerAngles.z);
        Game.Run("wait 0.7");
        Assert.Equal(0f, g.transform.localEulerAngles.z, 3);

        NLeanTween.TweenShowBubble(g);
        // TweenShowBubble sets the scale to zero at once, before any time passes, then grows it
        // back to 1 within 0.5 s.
        Assert.Equal(0f, g.transform.localScale.x);
        Game.Run("wait 0.5");
        Assert.Equal(1f, g.transform.localScale.x, 3);

        float start = g.GetComponent<NStartPos>().oldPos.y;
        NLeanTween.TweenOutTop(g, 0.3f);
        Game.Run("wait 0.4");
        // TweenOutTop moves the object 500 units above the y stored by NStartPos and fades its
        // CanvasGroup to zero, and isTween is false again once the 0.3 s tween has run.
        Assert.Equal(start + 500, g.transform.localPosition.y, 1);
        Assert.Equal(0f, g.GetComponent<CanvasGroup>().alpha);
        Assert.False(NLeanTween.isTween);
        NLeanTween.TweenBackOldPos(g, 0.3f);
        // TweenBackOldPos restores full alpha immediately, while the position only returns after
        // the tween time.
        Assert.Equal(1f, g.GetComponent<CanvasGroup>().alpha);
        Game.Run("wait 0.4");
        Assert.Equal(start, g.transform.localPosition.y, 1);

        NLeanTween.FadeOut(g, 0.3f);
        Game.Run("wait 0.4");
        Assert.False(g.activeSelf);
        Assert.Equal(0f, g.GetComponent<Text>().color.a, 3);
    }

    [Fact]
    public void HoldingTheFingerButtonFiveSecondsEndsItAndLettingGoEarlyFails()
    {
        Game.Start("Splash");
        var button = Game.Get<FingerButton>("HoldButton");
        string log = Game.Run("tap HoldButton OnPointerDown", "wait 1", "tap HoldButton OnPointerUp", "wait 0.1");
        Assert.Contains("Vibrate", log);
        // Letting go after one second marks failure and leaves isEnd unset.
        Assert.True(button.isFail);
        Assert.False(button.isEnd);
        // Holding for 5.2 s, just past five seconds, is enough to set isEnd.
        Game.Run("tap HoldButton OnPointerDown", "wait 5.2");
        Assert.True(button.isEnd);
    }

    [Fact]
    public void EachSpriteOfTheSheetIsWrittenAsAPng()
    {
        Game.Start("SpriteUnPack");
        var sprites = Resources.LoadAll<Sprite>("UITexture");
        Assert.NotEmpty(sprites);
        foreach (var sprite in sprites)
        {
            var png = Png.Open(File.ReadAllBytes(Path.Combine(Game.DataPath, sprite.name + ".png")));
            // Each file's pixel size must equal its sprite's texture rectangle, truncated to int.
            Assert.Equal(((int)sprite.textureRect.width, (int)sprite.textureRect.height), (png.Width, png.Height));
        }
    }
}
