/// <summary>
/// Classifies a remote config key by plain string equality: the interval check matches the three
/// interval keys and the enable check matches the four enable keys, so InitAdFreeTimeNext and the
/// haptic key match neither.
/// </summary>
public static class RemoteConfigHelper
{
    public static bool IsAdIntervalSetting(string key)
    {
        return key == RemoteConfigConstant.AdIntervalSecNextGame ||
               key == RemoteConfigConstant.AdIntervalSecResume ||
               key == RemoteConfigConstant.AdIntervalSecReturnTop;
    }

    public static bool IsAdEnableSetting(string key)
    {
        return key == RemoteConfigConstant.EnableAdBoot ||
               key == RemoteConfigConstant.EnableAdNextGame ||
               key == RemoteConfigConstant.EnableAdResume ||
               key == RemoteConfigConstant.EnableAdReturnTop;
    }
}
