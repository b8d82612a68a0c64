using UnityEngine;

/// <summary>
/// Holds only the inspector-assigned card list. Start does nothing.
/// </summary>
public class LoadSaveCardData : MonoBehaviour
{
    public GameObject[] cardList;
    // Use this for initialization
    void Start()
    {
    }
}
