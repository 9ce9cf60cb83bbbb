/*
 * Runs the WardOffRaids plug-in against the stub world. Each test adds player and ward objects,
 * writes a settings file and starts the plug-in through its private Awake. It then checks which
 * player places GetPossibleRandomEvents still returns. Console output is captured so that log
 * lines and printed FlashShield RPCs can be counted, and Dispose calls OnDestroy after each test.
 */
using System.Reflection;
using WardOffRaids.Support;
using Xunit;

namespace WardOffRaids.Tests
{
    public class WardEventBlockerTests : IDisposable
    {
        private readonly StringWriter _console = new();
        private WardOffRaids _plugin;

        public WardEventBlockerTests()
        {
            // This is set before the plug-in exists, so its log lines and the stub's RPC prints
            // all land in the captured writer.
            Console.SetOut(_console);
            ZDOMan.instance = new();
            ZNet.instance = new() { m_isServer = true };
            ZRoutedRpc.instance = new();
        }

        public void Dispose() => Host("OnDestroy");

        private void Host(string message) => typeof(WardOffRaids).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_plugin, null);

        private static void Add(string prefab, float x, bool enabled = true) => ZDOMan.instance.m_objects.Add(
            new ZDO { m_prefab = prefab.GetStableHashCode(), m_position = new(x, 9, 0), m_bools = { [StableHashes.ENABLED] = enabled } });

        /// <summary>
        /// With one event, there is one place for each remaining player. Only x is kept because Add
        /// puts every object at z 0.
        /// </summary>
        private static float[] Places()
            => new RandEventSystem { m_events = { new RandomEvent() } }.GetPossibleRandomEvents().Select(place => place.Value.x).ToArray();

        private float[] Load(string settings = "")
        {
            Directory.CreateDirectory("BepInEx/config");
            // Each load rewrites the whole file under the General section, so an empty string
            // leaves every setting at its default.
            File.WriteAllText($"BepInEx/config/{MyPluginInfo.PLUGIN_GUID}.cfg", "[General]\n" + settings);
            _plugin = new WardOffRaids();
            Host("Awake");
            return Places();
        }

        [Fact]
        public void AwakePatchesAndOnDestroyUnpatches()
        {
            Add("Player", 0);
            Add("guard_stone", 5);
            // The player at 0 is 5 from the enabled ward, so no place is left. After OnDestroy,
            // that player's place comes back.
            Assert.Empty(Load());
            Assert.Contains("is loaded!", _console.ToString());
            Host("OnDestroy");
            Assert.Single(Places());
        }

        [Fact]
        public void OnServerOnlyPlacesInsideEnabledWardsGo()
        {
            Add("Player", 70);
            Add("guard_stone", 60);
            Add("Player", 200);
            Add("guard_stone", 210, enabled: false);
            Add("Player", 500);
            // The player at 70 is 10 from the enabled ward and is dropped. The player at 200
            // stands beside a disabled ward and stays.
            Assert.Equal(new[] { 200f, 500f }, Load());
            ZNet.instance.m_isServer = false;
            Assert.Equal(3, Places().Length);
        }

        /// <summary>
        /// Defaults keep the players at 40 and 41, so the default radius is under 40. A radius of
        /// 50 drops both players and logs one flash. A radius of 0 is clamped up, which drops the
        /// player at 0.5 but not the one at 1.5.
        /// </summary>
        [Theory]
        [InlineData("", 40, 2, 0)]
        [InlineData("ProtectionRadius = 50\nFlashWardsOnEventBlocked = true", 40, 0, 1)]
        [InlineData("ProtectionRadius = 0", 0.5f, 1, 0)]
        public void SettingsFileSetsRadiusWithinRangeAndFlashing(string settings, float distance, int placesLeft, int flashes)
        {
            Add("Player", distance);
            Add("Player", distance + 1);
            Add("guard_stone", 0);
            Add("guard_stone", 100);
            Assert.Equal(placesLeft, Load(settings).Length);
            // Splitting on FlashShield gives one more piece than there are printed RPC calls.
            Assert.Equal(flashes, _console.ToString().Split("FlashShield").Length - 1);
        }
    }
}
