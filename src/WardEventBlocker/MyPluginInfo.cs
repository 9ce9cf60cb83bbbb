/*
 * Holds the plugin's identity constants, used for the BepInPlugin attribute and as the Harmony ID.
 */
namespace WardOffRaids
{
    public static class MyPluginInfo
    {
        public const string PLUGIN_GUID = "quatelor.Mods.WardEventBlocker";
        public const string PLUGIN_NAME = "Ward Event Blocker";
        public const string PLUGIN_VERSION = "0.3.0";
    }
}
