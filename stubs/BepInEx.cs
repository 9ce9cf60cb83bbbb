// Stand-in for BepInEx, the plug-in loader: plug-in base, settings file, log.
using System.Globalization;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public readonly string GUID, Name;

        public BepInPlugin(string GUID, string Name, string Version) => (this.GUID, this.Name) = (GUID, Name);
    }

    public abstract class BaseUnityPlugin
    {
        protected BaseUnityPlugin()
        {
            var info = GetType().GetCustomAttribute<BepInPlugin>();
            Config = new ConfigFile($"BepInEx/config/{info.GUID}.cfg");
            Logger = new ManualLogSource(info.Name);
        }

        public readonly ConfigFile Config;
        protected readonly ManualLogSource Logger;
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        private readonly Dictionary<string, string> _values = new();

        public ConfigFile(string path)
        {
            var section = "";
            foreach (var line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                var parts = line.Split('=', 2, StringSplitOptions.TrimEntries);
                if (line.StartsWith("[")) section = line.Trim('[', ']', ' ');
                else if (parts.Length == 2) _values[section + "." + parts[0]] = parts[1];
            }
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
            => Bind(section, key, defaultValue, new ConfigDescription(description));

        /// <summary>
        /// Unlike BepInEx, this never writes to the file, whereas BepInEx saves new entries there.
        /// Values set later on the entry are not clamped either.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription)
        {
            var value = _values.TryGetValue(section + "." + key, out var text)
                ? (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
            return new ConfigEntry<T> { Value = configDescription.AcceptableValues is AcceptableValueRange<T> range ? range.Clamp(value) : value };
        }
    }

    public class ConfigEntry<T>
    {
        public T Value;
    }

    public class ConfigDescription
    {
        public readonly object AcceptableValues;

        public ConfigDescription(string description, object acceptableValues = null) => AcceptableValues = acceptableValues;
    }

    /// <summary>
    /// Unlike BepInEx, this does not check that minValue is below maxValue, whereas BepInEx throws
    /// if it isn't.
    /// </summary>
    public class AcceptableValueRange<T>(T minValue, T maxValue)
    {
        public T Clamp(T value) => Comparer<T>.Default.Compare(value, minValue) < 0 ? minValue : Comparer<T>.Default.Compare(value, maxValue) > 0 ? maxValue : value;
    }
}

namespace BepInEx.Logging
{
    /// <summary>
    /// Writes straight to the console instead of passing entries to BepInEx log listeners.
    /// </summary>
    public class ManualLogSource(string sourceName)
    {
        public void LogDebug(object data) => Console.WriteLine($"[Debug:{sourceName}] {data}");
        public void LogInfo(object data) => Console.WriteLine($"[Info :{sourceName}] {data}");
    }
}
