using System.Linq;
using UnityEngine;

public static class NRandomWeight
{
    /// <summary>
    /// Draws an index with a chance in proportion to its weight, so a weight of 0 is never drawn.
    /// </summary>
    public static int GetRandomWeightedIndex(int[] weights)
    {
        int roll = Random.Range(0, weights.Sum());
        for (int i = 0; i < weights.Length; i++)
        {
            if (roll < weights[i])
                return i;
            roll -= weights[i];
        }
        return -1;
    }
}
