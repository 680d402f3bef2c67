/*
 * Holds the application's bundle identifier, version string and Android version code.
 */
namespace fill {
    public static class Version {
        public static readonly string BundleIdentifier = "com.example.fill";
        public static readonly string BundleVersion = "3.1.1";
        public static readonly int AndroidVersionCode = 78;
    }
}
