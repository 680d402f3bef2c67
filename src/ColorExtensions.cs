/*
 * Formats a Color as an opaque hex string, for example (1, 0.5, 0) gives "#FF7F00ff".
 */
using UnityEngine;

public static class ColorExtensions
{
    public static string ToHexString(this Color color)
    {
        // The cast truncates, so 0.5 × 255 = 127.5 becomes 127 (7F).
        int red = (int)(color.r * 255);
        int blue = (int)(color.b * 255);
        int green = (int)(color.g * 255);

        // The alpha is always written as "ff", whatever color.a holds.
        return string.Format ("#{0:X2}{1:X2}{2:X2}ff", red, green, blue);
    }
}
