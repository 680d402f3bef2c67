/*
 * Wraps text in Unity rich-text tags, for example "Hi".AppendBoldTag() gives "<b>Hi</b>".
 */
using UnityEngine;

public static class StringExtentions {
    /// <summary>
    /// colorHex goes into the tag as given, for example the output of ToHexString.
    /// </summary>
    public static string AppendColorTag(this string text, string colorHex) {
        return string.Format ("<color={0}>{1}</color>", colorHex, text);
    }

    public static string AppendBoldTag(this string text) {
        return string.Format("<b>{0}</b>", text);
    }
}
