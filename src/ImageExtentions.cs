/*
 * Changes only the alpha of a UI Image's color.
 */
using UnityEngine;
using UnityEngine.UI;

public static class ImageExtentions
{
    public static void SetAlpha(this Image image, float alpha)
    {
        Color color = image.color;
        color.a = alpha;
        // Color is a struct, so the copy must be assigned back.
        image.color = color;
    }
}
