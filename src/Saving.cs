using UnityEngine;

/// <summary>
/// Integer values over PlayerPrefs, written at once.
/// </summary>
public static class Saving
{
    public static int GetValue(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static int GetValue(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
}
