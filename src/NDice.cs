using UnityEngine;

public static class NDice
{
    /// <summary>
    /// True with a chance of percent out of 100.
    /// </summary>
    public static bool Roll(int percent)
    {
        return Random.Range(0, 100) < percent;
    }
}
