// Stand-in for Valheim's server world: a plain model, not the game.
using System.Runtime.CompilerServices;
using UnityEngine;

public record struct ZDOID(uint ID);

public record struct Vector2i(int x, int y);

public class ZDO
{
    private static uint _lastId;

    public ZDOID m_uid = new(++_lastId);
    public int m_prefab;
    public Vector3 m_position;
    public readonly Dictionary<int, bool> m_bools = new();

    public int GetPrefab() => m_prefab;
    public Vector3 GetPosition() => m_position;
    public bool GetBool(int hash) => m_bools.GetValueOrDefault(hash);
    public Vector2i GetSector() => new((int)MathF.Floor(m_position.x / 64), (int)MathF.Floor(m_position.z / 64));
}

public class ZDOMan
{
    public static ZDOMan instance;

    public readonly List<ZDO> m_objects = new();

    public void FindSectorObjects(Vector2i sector, int area, List<ZDO> sectorObjects)
        => sectorObjects.AddRange(m_objects.Where(zdo =>
            Math.Abs(zdo.GetSector().x - sector.x) <= area && Math.Abs(zdo.GetSector().y - sector.y) <= area));
}

public class ZNet
{
    public static ZNet instance;

    public bool m_isServer;

    public bool IsServer() => m_isServer;

    public List<ZDO> GetAllCharacterZDOS() => ZDOMan.instance.m_objects.Where(zdo => zdo.GetPrefab() == "Player".GetStableHashCode()).ToList();
}

public class ZNetView
{
    public const long Everybody = 0;
}

public class ZRoutedRpc
{
    public static ZRoutedRpc instance;

    /// <summary>
    /// Only prints the call instead of sending it to the peers.
    /// </summary>
    public void InvokeRoutedRPC(long targetPeerID, ZDOID targetZDO, string methodName)
        => Console.WriteLine($"Routed RPC {methodName} to {targetZDO}");
}

public class RandomEvent
{
    public string m_name;
}

public class RandEventSystem
{
    public readonly List<RandomEvent> m_events = new();

    /// <summary>
    /// Pairs every event with every player position and skips the game's biome, key and condition
    /// checks.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<KeyValuePair<RandomEvent, Vector3>> GetPossibleRandomEvents() => (from randomEvent in m_events
        from player in ZNet.instance.GetAllCharacterZDOS() select new KeyValuePair<RandomEvent, Vector3>(randomEvent, player.GetPosition())).ToList();
}

public static class Utils
{
    public static float DistanceXZ(Vector3 v0, Vector3 v1) => new System.Numerics.Vector2(v1.x - v0.x, v1.z - v0.z).Length();
}

public static class StringExtensionMethods
{
    public static int GetStableHashCode(this string str) => str.Aggregate(-2128831035, (hash, c) => unchecked((hash ^ c) * 16777619));
}
