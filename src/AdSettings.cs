/*
 * Provides an AdSettings singleton that is created on first access, lives on its own GameObject
 * and survives scene loads; the class has no members beyond that accessor.
 */
using UnityEngine;

public class AdSettings : MonoBehaviour
{
    private static AdSettings _Singleton;
    private static GameObject parentObject;

    public static AdSettings Instance
    {
        get
        {
            if (!_Singleton)
            {
                parentObject = new GameObject("AdSettings");
                DontDestroyOnLoad(parentObject);
                _Singleton = parentObject.AddComponent<AdSettings>();
            }
            return _Singleton;
        }
    }
}
