/*
 * Language picker shown at start-up with a Thai and an English image button. The chosen language
 * is tinted full white and the other is dimmed to grey. Picking one stores it in NLocalization and
 * player prefs, marks the choice as made and refreshes the text of every localized button.
 */
using UnityEngine;
using UnityEngine.UI;

public class Splash : MonoBehaviour {
    public Image th;
    public Image eng;
    // Use this for initialization
    void Awake() {
        // English until a language is chosen.
        SetLanguage();
        if (!PlayerPrefsX.GetBool("isSetLanguage", false)) SetENG();
    }
    public void SetLanguage() {
        if (NLocalization.CheckLanguage() == SystemLanguage.Thai) {
            eng.color = new Color32(100, 100, 100, 190);
            th.color = new Color32(255, 255, 255, 255);
        } else {
            eng.color = new Color32(255, 255, 255, 255);
            th.color = new Color32(100, 100, 100, 190);
        }
    }
    public void SetTH() {
        NLocalization.NLanguage = SystemLanguage.Thai;
        // Saved as the SystemLanguage enum's integer value under "systemLanguage".
        PlayerPrefs.SetInt("systemLanguage", (int)NLocalization.NLanguage);
        PlayerPrefsX.SetBool("isSetLanguage", true);
        SetLanguage();
        // FindObjectsOfType skips inactive objects, so buttons that are disabled at this moment
        // are not refreshed here.
        NButtonLocalization[] localizationButtons = (NButtonLocalization[])GameObject.FindObjectsOfType(typeof(NButtonLocalization));
        foreach (var button in localizationButtons) {
            button.SetText();
        }
    }
    public void SetENG() {
        NLocalization.NLanguage = SystemLanguage.English;
        PlayerPrefs.SetInt("systemLanguage", (int)NLocalization.NLanguage);
        PlayerPrefsX.SetBool("isSetLanguage", true);
        SetLanguage();
        NButtonLocalization[] localizationButtons = (NButtonLocalization[])GameObject.FindObjectsOfType(typeof(NButtonLocalization));
        foreach (var button in localizationButtons) {
            button.SetText();
        }
    }
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
    }
}
