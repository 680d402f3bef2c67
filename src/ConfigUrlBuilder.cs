/***
 * 設定情報のURLを構壹するユーティリティクラス
 */
public static class ConfigUrlBuilder
{
    private const string PlatformIOS = "ios";
    private const string PlatformAndroid = "android";

    private static readonly string ConfigUrlBase =
        "https://config.example/adswitcher/app/{0}/{1}/adswitcher.json";

    /// <summary>
    /// The platform fills the first placeholder and ConfigName the second, for example android and
    /// default_v3.0.
    /// </summary>
    public static string Build()
    {
        var platform = RuntimeHelper.IsIOS ? PlatformIOS : PlatformAndroid;
        var configVersion = ConfigName();
        return string.Format(ConfigUrlBase, platform, configVersion);
    }

    public static string ConfigName()
    {
        // Japanese-language devices get "default" and all others get "overseas"; with the fixed
        // version this yields default_v3.0 or overseas_v3.0.
        var region = RuntimeHelper.IsJpLanguage
            ? "default"
            : "overseas";
        var version = "v3.0";
        return string.Format("{0}_{1}", region, version);
    }
}
