namespace GooglePlayGames
{
    /// <summary>
    /// Version numbers for the Google Play Games plugin.
    /// </summary>
    public class PluginVersion
    {
        // The version of the Google Play Games plugin.
        public const int VersionInt = 2306;

        public const string VersionString = "0.9.02";

        // The minimum version of the GMS core library required by this version of
        // the plugin.
        public const long MinGmsCoreVersionCode = 4452000;
    }
}
