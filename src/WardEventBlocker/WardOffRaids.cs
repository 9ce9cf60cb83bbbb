/*
 * BepInEx entry point for the plugin. In Awake it publishes itself as the static Instance, binds
 * the flash and radius settings, then applies every Harmony patch in the assembly. The patch and
 * WardHelper read FlashWards, WardRadius and the logger through Instance. OnDestroy removes the
 * patches again.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using System.Reflection;

namespace WardOffRaids
{
    [BepInPlugin(MyPluginInfo.PLUGIN_GUID, MyPluginInfo.PLUGIN_NAME, MyPluginInfo.PLUGIN_VERSION)]
    public class WardOffRaids : BaseUnityPlugin
    {
        public static WardOffRaids Instance { get; private set; }
        public bool Initialized { get; private set; }
        private Harmony _harmony;

        private ConfigEntry<bool> _flashWards;
        public bool FlashWards => _flashWards.Value;

        private ConfigEntry<float> _wardRadius;
        public float WardRadius => _wardRadius.Value;

        internal new ManualLogSource Log { get; private set; }

        void Awake()
        {
            // Set before patching, because the patched code reaches settings and logging only
            // through Instance.
            Instance = this;
            Log = Logger;

            _flashWards = Config.Bind("General", "FlashWardsOnEventBlocked",
                false, "Whether or not wards should flash when they hide a player from the random event system.");
            // Accepted values are limited to the range from 1 to 200.
            _wardRadius = Config.Bind("General", "ProtectionRadius",
                32f, new ConfigDescription("The radius for wards to hide a player from a random event. " +
                "This defaults to the vanilla Valheim ward radius. " +
                "Note that changing this has no effect on the range of the vanilla ward functionality.",
                new AcceptableValueRange<float>(1f, 200f)));

            _harmony = new Harmony(MyPluginInfo.PLUGIN_GUID);
            _harmony.PatchAll(Assembly.GetExecutingAssembly());

            Logger.LogInfo($"Plugin {MyPluginInfo.PLUGIN_GUID} is loaded!");
            // Set last, so it is true only after config binding and patching have finished.
            Initialized = true;
        }

        void OnDestroy()
        {
            // The null check covers the case where Awake never created the Harmony instance.
            _harmony?.UnpatchSelf();
        }

    }
}
