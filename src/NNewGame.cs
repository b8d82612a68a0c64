/*
 * Side bar that records its placed position in Start and then parks itself off-screen to the left.
 * Instance always points at the last NNewGame whose Start ran. ShowSideBar returns false without
 * moving anything, so Show and ForceShow currently leave the bar hidden. TweenSideBarIn slides the
 * bar in with an overshoot, then starts a nudge that repeats every 5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class NNewGame : MonoBehaviour
{
    public static NNewGame Instance { get; set; }

    private float endPosX;
    private float endPosY;

    private const int _countForAds = 5;
    private int countForAds;
    private System.DateTime nextAdsTime = new System.DateTime();
    private int delayTimeSec = 0;

    // Use this for initialization
    void Start()
    {
        Instance = this;

        endPosX = transform.localPosition.x;
        endPosY = transform.localPosition.y;
        

        // Hides the bar right after its target position is recorded, so endPosX and endPosY keep
        // the position set in the scene.
        HideSideBar();
    }

    public void ResetCountAds()
    {
        countForAds = _countForAds - 1;
    }

    public void ForceShow()
    {
        ShowSideBar(true);
    }

    public void Show()
    {

        ShowSideBar();
    }

    public bool ShowSideBar(bool isShow = false)
    {
        return false;
    }

    public void ShowNetwork()
    {
        HideSideBar();
    }

    public void HideSideBar()
    {
        // Parks the bar at -2 × endPosX; for example, endPosX 300 gives -600. It then resets the
        // countdown to 4 and cancels tweens on the object.
        transform.localPosition = new Vector2(-endPosX * 2, endPosY);
        ResetCountAds();
        LeanTween.cancel(gameObject);
    }

    private void TweenSideBarIn()
    {
        LeanTween.cancel(gameObject);
        // Overshoots to endPosX + 50 in 1 s, pulls back to endPosX − 30 in 0.15 s, then settles at
        // endPosX in 0.15 s before the shake starts.
        LeanTween.moveLocalX(gameObject, endPosX + 50, 1).setEaseInBack().
            setOnComplete(() =>
            {
                LeanTween.moveLocalX(gameObject, endPosX - 30, 0.15f).setEaseInBack().
                setOnComplete(() =>
                {
                    LeanTween.moveLocalX(gameObject, endPosX, 0.15f).setEaseInBack().
                    setOnComplete(() =>
                    {
                        Shake();
                    });
                });
            });
    }

    void Shake()
    {
        print("Shake");
        // setRepeat(-1) repeats the delayed call with no limit, running a nudge every 5 seconds.
        LeanTween.delayedCall(5, TweenShakeLoop).setRepeat(-1);
    }

    void TweenShakeLoop()
    {
        // The nudge is relative to the current x: +15, then −20 from there, then back to endPosX.
        // For x = 300 that gives 315, 295 and 300.
        LeanTween.moveLocalX(gameObject, transform.localPosition.x + 15, 0.25f).setEaseInBack().setOnComplete(() =>
       {
           LeanTween.moveLocalX(gameObject, transform.localPosition.x - 20, 0.25f).setEaseInBack().setOnComplete(() =>
             {
                 LeanTween.moveLocalX(gameObject, endPosX, 0.25f).setEaseInBack();
             });
       });
    }
}
