using UnityEngine;

/// <summary>
/// The overlay shown while the store is busy.
/// </summary>
public class NWaiting : MonoBehaviour
{
    public static NWaiting Instance;
    public GameObject overlay;

    void Awake()
    {
        Instance = this;
    }

    public void ShowWaiting()
    {
        overlay.SetActive(true);
    }

    public void HideWaiting()
    {
        overlay.SetActive(false);
    }
}
