using UnityEngine;

/// <summary>
/// Platform and language checks from Application.
/// </summary>
public static class RuntimeHelper
{
    public static bool IsAndroid => Application.platform == RuntimePlatform.Android;

    public static bool IsIOS => Application.platform == RuntimePlatform.IPhonePlayer;

    public static bool IsJpLanguage => Application.systemLanguage == SystemLanguage.Japanese;
}
