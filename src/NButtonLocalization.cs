using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on a Text and shows its Thai or English text for the current language.
/// </summary>
public class NButtonLocalization : MonoBehaviour
{
    public string textTH;
    public string textENG;

    void Start()
    {
        SetText();
    }

    public void SetText()
    {
        GetComponent<Text>().text = NLocalization.CheckLanguage() == SystemLanguage.Thai ? textTH : textENG;
    }
}
