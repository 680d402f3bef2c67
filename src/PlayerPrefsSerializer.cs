/*
 * Stores objects as JSON strings under a key, either in plain PlayerPrefs or in CryptPlayerPrefs.
 * The two Set methods catch any exception and report it as false. The Get methods do not catch
 * anything, so parse errors reach the caller.
 */
using System;
using TelleLor;
using UnityEngine;

public static class PlayerPrefsSerializer {

    public static T GetData<T>(string key) {
        string jsonString = PlayerPrefs.GetString(key);
        return JsonUtility.FromJson<T>(jsonString);
    }

    /// <summary>
    /// Returns true only if both serialization and the store succeed.
    /// </summary>
    public static bool SetData<T>(string key, T data) {
        Exception exception = null;
        try {
            string jsonString = JsonUtility.ToJson(data);
            PlayerPrefs.SetString(key, jsonString);
        } catch (Exception ex) {
            exception = ex;
        }
        return exception == null;
    }

    public static T GetEncryptData<T>(string key) {
        // An empty string is used as the default when the key is absent.
        string jsonString = CryptPlayerPrefs.GetString(key, string.Empty);
        return JsonUtility.FromJson<T>(jsonString);
    }

    public static bool SetEncryptData<T>(string key, T data) {
        Exception exception = null;
        try {
            string jsonString = JsonUtility.ToJson(data);
            CryptPlayerPrefs.SetString(key, jsonString);
        } catch (Exception ex) {
            exception = ex;
        }
        return exception == null;
    }
}
