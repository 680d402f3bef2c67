/*
 * Gives the puzzle's colours: a random one of eight panel colours, a fixed colour for each
 * StageMode, and a stage colour that darkens the mode colour by level.
 */
using UnityEngine;

namespace fill
{
    public static class ColorUtil
    {
        private static readonly Color[] PanelColors =
        {
            new Color(0.96f, 0.45f, 0.45f, 1f),
            new Color(0.98f, 0.66f, 0.30f, 1f),
            new Color(0.95f, 0.82f, 0.28f, 1f),
            new Color(0.52f, 0.82f, 0.42f, 1f),
            new Color(0.35f, 0.78f, 0.80f, 1f),
            new Color(0.40f, 0.60f, 0.95f, 1f),
            new Color(0.68f, 0.50f, 0.92f, 1f),
            new Color(0.95f, 0.52f, 0.78f, 1f)
        };

        // Beginner, Expert, Professional, Master.
        private static readonly Color[] ModeColors =
        {
            new Color(0.30f, 0.72f, 0.40f, 1f),
            new Color(0.25f, 0.52f, 0.90f, 1f),
            new Color(0.90f, 0.50f, 0.15f, 1f),
            new Color(0.80f, 0.20f, 0.30f, 1f)
        };

        public static Color GetRandomColor()
        {
            // The int overload of Random.Range excludes its upper bound, so each index from 0 to 7
            // can come out and none is out of range.
            return PanelColors[Random.Range(0, PanelColors.Length)];
        }

        public static Color GetModeColor(this StageMode mode)
        {
            // The mode's enum number is the index, so a mode whose number is 4 or more is out of
            // range of the four colours.
            return ModeColors[(int)mode];
        }

        public static Color GetStageColor(StageMode mode, int level)
        {
            // Level 1 has the mode colour; each higher level is a little darker.
            Color c = mode.GetModeColor();
            // Each level takes off 12 percent: level 1 gives k = 1, level 3 gives 0.76, turning
            // red 0.30 into 0.228; from level 10 k is negative and so are the colour channels.
            float k = 1f - 0.12f * (level - 1);
            return new Color(c.r * k, c.g * k, c.b * k, 1f);
        }
    }
}
