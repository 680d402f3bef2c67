using UnityEngine;

/// <summary>
/// Bool values over PlayerPrefs ints (1 is true).
/// </summary>
public static class PlayerPrefHelper
{
    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
