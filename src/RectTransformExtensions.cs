using UnityEngine;

/// <summary>
/// Helpers for anchoredPosition and sizeDelta; the setters return the transform for chaining.
/// </summary>
public static class RectTransformExtensions {
    public static RectTransform SetX(this RectTransform rectTransform, float x) {
        var localPosition = rectTransform.anchoredPosition;
        localPosition.x = x;
        rectTransform.anchoredPosition = localPosition;
        return rectTransform;
    }

    public static float GetX(this RectTransform rectTransform) {
        return rectTransform.anchoredPosition.x;
    }

    public static RectTransform SetY(this RectTransform rectTransform, float y) {
        var localPosition = rectTransform.anchoredPosition;
        localPosition.y = y;
        rectTransform.anchoredPosition = localPosition;
        return rectTransform;
    }

    public static float GetY(this RectTransform rectTransform) {
        return rectTransform.anchoredPosition.y;
    }

    public static void SetPosition(this RectTransform rectTransform, float x, float y) {
        var localPosition = rectTransform.anchoredPosition;
        localPosition.x = x;
        localPosition.y = y;
        rectTransform.anchoredPosition = localPosition;
    }

    public static Vector2 GetPosition(this RectTransform rectTransform) {
        return rectTransform.anchoredPosition;
    }

    public static RectTransform AddX(this RectTransform rectTransform, float x) {
        var localPosition = rectTransform.anchoredPosition;
        localPosition.x += x;
        rectTransform.anchoredPosition = localPosition;
        return rectTransform;
    }

    public static RectTransform AddY(this RectTransform rectTransform, float y) {
        var localPosition = rectTransform.anchoredPosition;
        localPosition.y += y;
        rectTransform.anchoredPosition = localPosition;
        return rectTransform;
    }

    /// <summary>
    /// Despite its name this reads the width; GetWidth is the one that writes it.
    /// </summary>
    public static float SetWidth(this RectTransform rectTransform) {
        return rectTransform.sizeDelta.x;
    }

    public static RectTransform GetWidth(this RectTransform rectTransform, float x) {
        var localPosition = rectTransform.sizeDelta;
        localPosition.x = x;
        rectTransform.sizeDelta = localPosition;
        return rectTransform;
    }

    /// <summary>
    /// Despite its name this reads the height; GetHieght is the one that writes it.
    /// </summary>
    public static float SetHieght(this RectTransform rectTransform) {
        return rectTransform.sizeDelta.y;
    }

    public static RectTransform GetHieght(this RectTransform rectTransform, float y) {
        var localPosition = rectTransform.sizeDelta;
        localPosition.y = y;
        rectTransform.sizeDelta = localPosition;
        return rectTransform;
    }

    /// <summary>
    /// sizeDelta only equals the visible size when the anchors coincide.
    /// </summary>
    public static Vector2 GetSize(this RectTransform rectTransform) {
        return rectTransform.sizeDelta;
    }
}
