/*
 * Provides an NAdsNetworkManager singleton that is created on first access, lives on its own
 * GameObject and survives scene loads; NAdManager.Init calls its Initialize, whose body is empty.
 */
using UnityEngine;

public class NAdsNetworkManager : MonoBehaviour
{
    private static GameObject parentObject;
    private static NAdsNetworkManager _Singleton;

    public int currentcount = 0;
    public int count = 5;

    public static NAdsNetworkManager Instance
    {
        get
        {
            if (!_Singleton)
            {
                parentObject = new GameObject("NAdsNetworkManager");
                DontDestroyOnLoad(parentObject);
                _Singleton = parentObject.AddComponent<NAdsNetworkManager>();
            }
            return _Singleton;
        }
    }

    public void Initialize()
    {
    }
}
