using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Timers on game time, driven each frame by a hidden persistent object. A timer whose object, or an
/// object its callback captured, has been destroyed is dropped without being called.
/// </summary>
public class KJTime : MonoBehaviour
{
    public enum TimeSpaceType
    {
        UI
    }

    class Timer
    {
        public Action action;
        public float delay;
        public float left;
        public int count;
    }

    static KJTime instance;
    readonly List<Timer> timers = new List<Timer>();

    static KJTime Instance
    {
        get
        {
            if (!instance)
            {
                instance = new GameObject("KJTime").AddComponent<KJTime>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    /// <summary>
    /// Calls the action every delay seconds, for ever.
    /// </summary>
    public static void Add(Action action, float delay)
    {
        Add(action, delay, -1);
    }

    /// <summary>
    /// Calls the action count times, every delay seconds; 1 calls it once after delay.
    /// </summary>
    public static void Add(Action action, float delay, int count)
    {
        Instance.timers.Add(new Timer { action = action, delay = delay, left = delay, count = count });
    }

    public static void RemoveAll()
    {
        Instance.timers.Clear();
    }

    void Update()
    {
        foreach (Timer timer in timers.ToArray())
        {
            if (!timers.Contains(timer))
                continue;

            if (IsGone(timer.action.Target))
            {
                timers.Remove(timer);
                continue;
            }

            timer.left -= Time.deltaTime;
            if (timer.left > 0)
                continue;

            timer.left += timer.delay;
            if (--timer.count == 0)
            {
                timers.Remove(timer);
            }
            timer.action();
        }
    }

    static bool IsGone(object target)
    {
        if (target is UnityEngine.Object)
            return !(UnityEngine.Object)target;
        return target != null && target.GetType().GetFields().Select(f => f.GetValue(target)).OfType<UnityEngine.Object>().Any(o => !o);
    }
}
