/*
 * Builds a small server world with three players and two wards, creates the plug-in, calls its
 * private Awake through reflection, and prints each event place that GetPossibleRandomEvents still
 * returns. It then calls OnDestroy.
 */
using System.Reflection;

ZDOMan.instance = new();
ZNet.instance = new() { m_isServer = true };
ZRoutedRpc.instance = new();
// Only the first guard_stone is enabled. The second one, at 305, sits beside the player at 300.
foreach (var (prefab, x, enabled) in new[] { ("Player", 10f, false), ("guard_stone", 0f, true),
    ("Player", 300f, false), ("guard_stone", 305f, false), ("Player", -800f, false) })
    ZDOMan.instance.m_objects.Add(new ZDO { m_prefab = prefab.GetStableHashCode(), m_position = new(x, 30, x), m_bools = { [WardOffRaids.Support.StableHashes.ENABLED] = enabled } });

var plugin = new WardOffRaids.WardOffRaids();
void Host(string message) => plugin.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);
Host("Awake");
foreach (var place in new RandEventSystem { m_events = { new RandomEvent { m_name = "army_eikthyr" } } }.GetPossibleRandomEvents())
    Console.WriteLine($"{place.Key.m_name} may start at {place.Value}");
Host("OnDestroy");
