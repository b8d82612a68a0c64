using UnityEngine;

/// <summary>
/// The language of the game: the one saved by Splash, else the device's.
/// </summary>
public static class NLocalization
{
    public static SystemLanguage NLanguage = SystemLanguage.English;

    public static SystemLanguage CheckLanguage()
    {
        if (PlayerPrefsX.GetBool("isSetLanguage", false))
        {
            NLanguage = (SystemLanguage)PlayerPrefs.GetInt("systemLanguage", (int)SystemLanguage.English);
        }
        else
        {
            NLanguage = Application.systemLanguage;
        }
        return NLanguage;
    }
}
