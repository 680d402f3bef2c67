/*
 * Chainable helpers that read or change one component of a RectTransform's anchoredPosition or
 * sizeDelta. Both properties are Vector2 structs, so each setter copies the value, changes it and
 * assigns it back. Positions are measured relative to the anchors, not in world space. Width and
 * height are sizeDelta, which equals the on-screen size only when the anchors coincide.
 */
using UnityEngine;

public static class RectTransformExtensions {
    /// <summary>
    /// Returns the same transform so calls can be chained, for example rt.SetX(10).SetY(20).
    /// </summary>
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

    /// <summary>
    /// Unlike the other setters this one returns void, so it ends a chain.
    /// </summary>
    public static void SetPosition(this RectTransform rectTransform, float x, float y) {
        var localPosition = rectTransform.anchoredPosition;
        localPosition.x = x;
        localPosition.y = y;
        rectTransform.anchoredPosition = localPosition;
    }

    public static Vector2 GetPosition(this RectTransform rectTransform) {
        return rectTransform.anchoredPosition;
    }

    /// <summary>
    /// Adds to the current value; AddX(5) on x = 10 gives 15.
    /// </summary>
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

    public static float GetWidth(this RectTransform rectTransform) {
        return rectTransform.sizeDelta.x;
    }

    /// <summary>
    /// Stretched anchors make sizeDelta an offset from the anchor area, so this is then not the
    /// rendered width.
    /// </summary>
    public static RectTransform SetWidth(this RectTransform rectTransform, float x) {
        var sizeDelta = rectTransform.sizeDelta;
        sizeDelta.x = x;
        rectTransform.sizeDelta = sizeDelta;
        return rectTransform;
    }

    public static float GetHeight(this RectTransform rectTransform) {
        return rectTransform.sizeDelta.y;
    }

    public static RectTransform SetHeight(this RectTransform rectTransform, float y) {
        var sizeDelta = rectTransform.sizeDelta;
        sizeDelta.y = y;
        rectTransform.sizeDelta = sizeDelta;
        return rectTransform;
    }

    public static Vector2 GetSize(this RectTransform rectTransform) {
        return rectTransform.sizeDelta;
    }
}
