using fill;
using Haptic;

/// <summary>
/// Hapticフィードバック
/// </summary>
public static class HapticFeedback
{
    /// <summary>
    /// フィードバック発生
    /// </summary>
    public static void Generate(FeedBackType type)
    {
        // The user preference is checked first; when it is off, no haptic call is made.
        if (!PreferenceManager.EnableHapticFeedback) { return; }
        HapticPlugin.Generate(type);
    }
}
