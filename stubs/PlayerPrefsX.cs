// Stand-in for the PlayerPrefsX community script: booleans kept in PlayerPrefs as ints (1 or 0).
using UnityEngine;

public class PlayerPrefsX
{
    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }

    public static bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name, 0) == 1;
    }

    public static bool GetBool(string name, bool defaultValue)
    {
        return PlayerPrefs.HasKey(name) ? PlayerPrefs.GetInt(name, 0) == 1 : defaultValue;
    }
}
