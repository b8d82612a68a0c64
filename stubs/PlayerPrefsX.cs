// Stand-in for PlayerPrefsX, outside code that no registry serves: booleans and longs kept in PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string name, bool defaultValue = false) => PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) == 1;
    public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);
    public static long GetLong(string key, long defaultValue = 0) => long.TryParse(PlayerPrefs.GetString(key), out long v) ? v : defaultValue;
    public static void SetLong(string key, long value) => PlayerPrefs.SetString(key, value.ToString());
}
