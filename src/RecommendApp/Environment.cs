/*
 * Holds the device language and platform in static fields, read when the class is first used.
 */
using UnityEngine;

namespace RecommendApp
{
    public class Environment
    {
        public static SystemLanguage Language = Application.systemLanguage;
        public static RuntimePlatform Platform = Application.platform;
    }
}
