// Stand-in for LeanTween, an outside tweening library that no registry serves: a small working
// replacement with the calls the scripts make. Values move over game time each frame from a hidden
// persistent object; a tween whose object was destroyed (its scene unloaded) is dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using N = System.Numerics;

public enum LeanTweenType { linear, easeInBack, easeOutBack, easeInOutSine, easeInOutExpo, easeInBounce, easeShake }

public class LTDescr
{
    internal GameObject target;
    internal Delegate owner;
    internal Func<N.Vector4> get;
    internal Action<N.Vector4> set;
    internal N.Vector4 from, to;
    internal float time, delay, passed;
    internal int repeat = 1;
    internal bool started;
    internal Action onComplete;
    internal LeanTweenType ease;

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setRepeat(int repeat) { this.repeat = repeat; return this; }
    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setEaseInBack() => setEase(LeanTweenType.easeInBack);
    public LTDescr setEaseOutBack() => setEase(LeanTweenType.easeOutBack);
    public LTDescr setEaseInOutSine() => setEase(LeanTweenType.easeInOutSine);
    public LTDescr setEaseInOutExpo() => setEase(LeanTweenType.easeInOutExpo);
    public LTDescr setEaseShake() => setEase(LeanTweenType.easeShake);

    internal bool Gone => target is object ? !target : LeanTween.OwnerGone(owner);

    internal static float Ease(LeanTweenType ease, float t)
    {
        const float s = 1.70158f;
        switch (ease)
        {
            case LeanTweenType.easeInBack: return t * t * ((s + 1) * t - s);
            case LeanTweenType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
            case LeanTweenType.easeInOutSine: return -0.5f * (MathF.Cos(MathF.PI * t) - 1);
            case LeanTweenType.easeInOutExpo:
                if (t <= 0 || t >= 1) return t;
                return t < 0.5f ? 0.5f * MathF.Pow(2, 20 * t - 10) : 1 - 0.5f * MathF.Pow(2, -20 * t + 10);
            case LeanTweenType.easeInBounce: return 1 - OutBounce(1 - t);
            case LeanTweenType.easeShake: return MathF.Sin(t * MathF.PI * 4) * (1 - t);
            default: return t;
        }
    }

    static float OutBounce(float t)
    {
        if (t < 1 / 2.75f) return 7.5625f * t * t;
        if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    /// <summary>Advances by dt; true once the last repeat has ended.</summary>
    internal bool Step(float dt)
    {
        if ((delay -= dt) > 0) return false;
        if (!started && set != null) from = get();
        started = true;
        passed += dt;
        float ratio = time <= 0 ? 1 : Math.Min(passed / time, 1);
        set?.Invoke(from + (to - from) * Ease(ease, ratio));
        if (ratio < 1) return false;
        if (set == null) onComplete?.Invoke();
        if (--repeat != 0) { passed = 0; return false; }
        if (set != null) onComplete?.Invoke();
        return true;
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween driver;
    readonly List<LTDescr> tweens = new List<LTDescr>();

    static List<LTDescr> Tweens
    {
        get
        {
            if (!driver)
            {
                driver = new GameObject("~LeanTween").AddComponent<LeanTween>();
                DontDestroyOnLoad(driver);
            }
            return driver.tweens;
        }
    }

    void Update()
    {
        foreach (var tween in tweens.ToArray())
            if (tweens.Contains(tween) && (tween.Gone || tween.Step(Time.deltaTime))) tweens.Remove(tween);
    }

    /// <summary>True when the callback's object, or one it captured, has been destroyed.</summary>
    internal static bool OwnerGone(Delegate d)
    {
        // Here a delayed call is also dropped once its callback's object, or a Unity object in a
        // field of its target, is destroyed; LeanTween itself does not inspect a callback's
        // target.
        object target = d?.Target;
        if (target is UnityEngine.Object o) return !o;
        return target != null && target.GetType().GetFields().Select(f => f.GetValue(target)).OfType<UnityEngine.Object>().Any(x => !x);
    }

    static N.Vector4 V(Vector3 v) => new N.Vector4(v.x, v.y, v.z, 0);
    static Vector3 P(N.Vector4 v) => new Vector3(v.X, v.Y, v.Z);

    static LTDescr Add(GameObject target, float time, Func<N.Vector4> get, Action<N.Vector4> set, N.Vector4 to)
    {
        var tween = new LTDescr { target = target, time = time, get = get, set = set, to = to };
        Tweens.Add(tween);
        return tween;
    }

    static LTDescr Axis(GameObject g, float time, Func<Transform, Vector3> get, Action<Transform, Vector3> set, int axis, float to)
    {
        var end = V(get(g.transform));
        return Add(g, time, () => V(get(g.transform)), v =>
        {
            var current = V(get(g.transform));
            current[axis] = v[axis];
            set(g.transform, P(current));
        }, axis == 0 ? end with { X = to } : axis == 1 ? end with { Y = to } : end with { Z = to });
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        var tween = new LTDescr { time = delayTime, onComplete = callback, owner = callback };
        Tweens.Add(tween);
        return tween;
    }

    public static LTDescr moveLocal(GameObject g, Vector3 to, float time) =>
        Add(g, time, () => V(g.transform.localPosition), v => g.transform.localPosition = P(v), V(to));
    public static LTDescr moveLocalX(GameObject g, float to, float time) => Axis(g, time, t => t.localPosition, (t, v) => t.localPosition = v, 0, to);
    public static LTDescr moveLocalY(GameObject g, float to, float time) => Axis(g, time, t => t.localPosition, (t, v) => t.localPosition = v, 1, to);
    public static LTDescr rotateY(GameObject g, float to, float time) => Axis(g, time, t => t.localEulerAngles, (t, v) => t.localEulerAngles = v, 1, to);
    public static LTDescr rotateZ(GameObject g, float to, float time) => Axis(g, time, t => t.localEulerAngles, (t, v) => t.localEulerAngles = v, 2, to);
    public static LTDescr rotate(GameObject g, Vector3 to, float time) =>
        Add(g, time, () => V(g.transform.localEulerAngles), v => g.transform.localEulerAngles = P(v), V(to));
    public static LTDescr scale(GameObject g, Vector3 to, float time) =>
        Add(g, time, () => V(g.transform.localScale), v => g.transform.localScale = P(v), V(to));
    public static LTDescr scale(RectTransform rect, Vector3 to, float time) => scale(rect.gameObject, to, time);

    /// <summary>Tweens the colour of the UI graphic on the rect's object.</summary>
    public static LTDescr color(RectTransform rect, Color to, float time)
    {
        var graphic = rect.GetComponent<Graphic>();
        return Add(rect.gameObject, time, () => new N.Vector4(graphic.color.r, graphic.color.g, graphic.color.b, graphic.color.a),
            v => graphic.color = new Color(v.X, v.Y, v.Z, v.W), new N.Vector4(to.r, to.g, to.b, to.a));
    }

    public static bool isTweening(GameObject g) => Tweens.Any(t => t.target == g);
    public static void cancelAll() => Tweens.Clear();
    public static void cancel(GameObject g) => Tweens.RemoveAll(t => t.target == g);
}
