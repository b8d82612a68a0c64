// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in and social service that is not rebuilt:
// it prints what it was asked.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            Debug.Log("Facebook: Init");
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Debug.Log("Facebook: ActivateApp");
    }
}
