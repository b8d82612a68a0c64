/*
 * Static LeanTween helpers for UI motion: shakes, scale pops, 2000-unit horizontal slides,
 * 500-unit vertical exits, a return to a stored start position, a delayed stamp and a fade.
 * Delayed follow-ups are scheduled through KJTime.Add. The slide methods always activate the
 * object but start a move only when LeanTween reports no tween already running on it. The vertical
 * exits also raise isTween and schedule the alpha hide whether or not the move started.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NLeanTween : MonoBehaviour
{
    /// <summary>
    /// True while TweenOutTop or TweenOutBottom is running; KJTime clears it after time seconds.
    /// </summary>
    public static bool isTween = false;

    /// <summary>
    /// Shakes once now, then passes another shake to KJTime with the given delay.
    /// </summary>
    public static void ShakeLoop(GameObject g, float time = 0.1f, float delay = 5)
    {
        NShake(g, time);
        KJTime.Add(() => { NShake(g, time); }, delay, 60);
    }

    /// <summary>
    /// Runs a single shake sequence and schedules nothing further.
    /// </summary>
    public static void Shake(GameObject g, float time = 0.1f, float delay = 5)
    {
        NShake(g, time);
    }

    /// <summary>
    /// Chains six Z rotations toward +10 and -10 degrees in turn, ending at 0; the total time is 6
    /// × time, so the default is 0.6 s.
    /// </summary>
    static void NShake(GameObject g, float time = 0.1f)
    {
        LeanTween.rotateZ(g, 10f, time).setOnComplete(() =>
        {
            LeanTween.rotateZ(g, -10f, time).setOnComplete(() =>
            {
                LeanTween.rotateZ(g, 10f, time).setOnComplete(() =>
                {
                    LeanTween.rotateZ(g, -10f, time).setOnComplete(() =>
                    {
                        LeanTween.rotateZ(g, 10f, time).setOnComplete(() =>
                        {
                            LeanTween.rotateZ(g, 0f, time).setOnComplete(() =>{});
                        });
                    });
                });
            });
        });
    }

    public static void TweenShake(GameObject g, float scale = 1.1f)
    {
        // Starts from zero scale so the pop always grows from nothing: it rises to scale (default
        // 1.1) in 0.25 s, then settles at 1 in 0.25 s.
        g.transform.localScale = Vector3.zero;
        LeanTween.scale(g.GetComponent<RectTransform>(), Vector3.one * scale, 0.25f).setEaseInOutSine()
            .setOnComplete(() =>
            {
                LeanTween.scale(g.GetComponent<RectTransform>(), Vector3.one, 0.25f).setEaseInOutExpo();
            });
    }

    public static void TweenShowBubble(GameObject g, float bigScale = 1.4f, float Time = 0.25f)
    {
        // The settle step takes half the time: with the defaults, the object grows to 1.4 in 0.25
        // s, then eases back to 1 in 0.125 s.
        g.transform.localScale = Vector3.zero;
        LeanTween.scale(g.GetComponent<RectTransform>(), Vector3.one * bigScale, Time)
            .setOnComplete(() =>
            {
                LeanTween.scale(g.GetComponent<RectTransform>(), Vector3.one, Time * 0.5f).setEaseOutBack();
            });
    }

    public static void TweenHideBubble(GameObject g)
    {
        LeanTween.scale(g.GetComponent<RectTransform>(), Vector3.zero, 0.3f).setEaseInBack();
    }

    public static void TweenOutRight(GameObject g, float time = 0.6f, Action callback = null)
    {
        g.SetActive(true);
        // The target is relative to the current x, so repeated completed calls keep moving
        // further: x 0 → 2000 → 4000.
        if (!LeanTween.isTweening(g))
        {
            if (callback != null)
            {
                LeanTween.moveLocalX(g, g.transform.localPosition.x + 2000, time).setEaseInBack().setOnComplete(callback);
            }
            else
            {
                LeanTween.moveLocalX(g, g.transform.localPosition.x + 2000, time).setEaseInBack();
            }
        }
    }

    public static void TweenOutLeft(GameObject g, float time = 0.6f, Action callback = null)
    {
        g.SetActive(true);
        if (!LeanTween.isTweening(g))
        {
            if (callback != null)
            {
                LeanTween.moveLocalX(g, g.transform.localPosition.x - 2000, time).setEaseInBack().setOnComplete(callback);
            }
            else
            {
                LeanTween.moveLocalX(g, g.transform.localPosition.x - 2000, time).setEaseInBack();
            }
        }
    }

    public static void TweenFromRight(GameObject g, float time = 0.6f, Action callback = null)
    {
        g.SetActive(true);
        // The x snap to 2000 happens before the tween check, so the object jumps even when the
        // move is skipped; the target is always local x 0.
        g.transform.localPosition = new Vector2(2000, g.transform.localPosition.y);
        if (!LeanTween.isTweening(g))
        {
            if (callback != null)
            {
                LeanTween.moveLocalX(g, (0), time).setEaseOutBack().setOnComplete(callback);
            }
            else
            {
                LeanTween.moveLocalX(g, (0), time).setEaseOutBack();
            }
        }
    }

    public static void TweenFromLeft(GameObject g, float time = 0.6f, Action callback = null)
    {
        g.SetActive(true);
        // As in TweenFromRight, the snap to -2000 happens regardless of a running tween, and the
        // end point is always local x 0.
        g.transform.localPosition = new Vector2(-2000, g.transform.localPosition.y);
        if (!LeanTween.isTweening(g))
        {
            if (callback != null)
            {
                LeanTween.moveLocalX(g, (0), time).setEaseOutBack().setOnComplete(callback);
            }
            else
            {
                LeanTween.moveLocalX(g, (0), time).setEaseOutBack();
            }
        }
    }

    public static void TweenOutTop(GameObject g, float time = 0.6f, Action callback = null)
    {
        isTween = true;

        g.SetActive(true);
        if (!LeanTween.isTweening(g))
        {
            if (callback != null)
            {
                LeanTween.moveLocalY(g, g.transform.localPosition.y + 500, time).setOnComplete(callback);
            }
            else
            {
                LeanTween.moveLocalY(g, g.transform.localPosition.y + 500, time);
            }
        }

        // Clears isTween after time seconds even when the move was skipped because a tween was
        // already running.
        KJTime.Add(() => { isTween = false; }, time, 1);

        // The object ends invisible through CanvasGroup alpha 0 but stays active; TweenBackOldPos
        // sets the alpha back to 1.
        HideCanvas(g, time);
    }

    public static void TweenOutBottom(GameObject g, float time = 0.6f, Action callback = null)
    {
        isTween = true;
        g.SetActive(true);
        if (!LeanTween.isTweening(g))
        {
            if (callback != null)
            {
                LeanTween.moveLocalY(g, g.transform.localPosition.y - 500, time).setOnComplete(callback);
            }
            else
            {
                LeanTween.moveLocalY(g, g.transform.localPosition.y - 500, time);
            }
        }

        KJTime.Add(() => { isTween = false; }, time, 1);
        HideCanvas(g, time);
    }

    public static void TweenBackOldPos(GameObject g, float time = 0.6f, Action callback = null)
    {
        g.SetActive(true);
        // Alpha is restored at once, before the move, so the panel is visible while it slides
        // back.
        ShowCanvas(g, 0);

        print("TweenBackOldPos");

        if (!LeanTween.isTweening(g))
        {
            print("NStartPos");
            Vector3 oldPos = Vector3.zero;

            // Without an NStartPos, the target y falls back to 0; in either case only y moves and
            // x stays as it is.
            if (g.GetComponent<NStartPos>() != null)
            {
                oldPos = g.GetComponent<NStartPos>().oldPos;
            }

            if (callback != null)
            {
                LeanTween.moveLocalY(g, oldPos.y, time).setOnComplete(callback);
            }
            else
            {
                LeanTween.moveLocalY(g, oldPos.y, time);
            }
        }
    }

    public static void HideCanvas(GameObject g, float time = 0)
    {
        // Adds a CanvasGroup if there is none, then sets alpha 0 once the delay has passed.
        KJTime.Add(() =>
        {
            CanvasGroup c;
            if (g.GetComponent<CanvasGroup>() == null)
            {
                c = g.AddComponent<CanvasGroup>();
            }
            else
            {
                c = g.GetComponent<CanvasGroup>();
            }
            c.alpha = 0;
        }, time, 1);
    }

    /// <summary>
    /// Applies alpha 1 at once; the time parameter does not delay it.
    /// </summary>
    public static void ShowCanvas(GameObject g, float time = 0)
    {
        CanvasGroup c;
        if (g.GetComponent<CanvasGroup>() == null)
        {
            c = g.AddComponent<CanvasGroup>();
        }
        else
        {
            c = g.GetComponent<CanvasGroup>();
        }
        c.alpha = 1;
    }

    public static void StampCompleteLevel(GameObject completedImage)
    {
        // The original position is captured before the +1000 x and y offset, so the stamp flies
        // back to where it was placed.
        Vector3 oldPos = completedImage.transform.localPosition;
        completedImage.transform.localPosition = new Vector3(completedImage.transform.localPosition.x + 1000, completedImage.transform.localPosition.y + 1000, completedImage.transform.localPosition.z);

        // After 1.5 s, activates the image at scale 7, then moves it home and shrinks it to 1 over
        // 0.5 s while the sound plays.
        KJTime.Add(()=> {
            completedImage.SetActive(true);
            completedImage.transform.localScale = new Vector3(7, 7, 7);
            LeanTween.moveLocal(completedImage, oldPos, 0.5f);
            LeanTween.scale(completedImage, Vector3.one, 0.5f);
            KJCanary.PlaySoundGameClips("8.SplashDepart");
        }, 1.5f,1);
      
    }


    public static void FadeOut(GameObject g, float time = 1)
    {
        // Tweens the colour toward transparent white and deactivates the object when the tween
        // completes.
        LeanTween.color(g.GetComponent<RectTransform>(), new Color(1, 1, 1, 0), time).setOnComplete(() => { g.SetActive(false); });
    }


    // Update is called once per frame
    void Update()
    {
    }



}
