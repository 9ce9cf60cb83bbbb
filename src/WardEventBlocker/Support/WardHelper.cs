/*
 * Finds the enabled wards near any character and tests horizontal distance against the configured
 * radius. Each character's sector is counted once, and objects around every such sector are
 * gathered into one shared list. That list is then filtered to enabled ward prefabs and reduced to
 * position-and-ID pairs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace WardOffRaids.Support
{
    public static class WardHelper
    {
        public static IList<WardHolder> GetEnabledWardsAroundPlayers()
        {
            var allSectorsWithPlayersInThem = ZNet.instance.GetAllCharacterZDOS()
                .Select(zdo => zdo.GetSector()).Distinct().ToList();

            List<ZDO> allObjectsInSectors = new List<ZDO>();
            foreach (var sector in allSectorsWithPlayersInThem)
            {
                ZDOMan.instance.FindSectorObjects(sector, 1, allObjectsInSectors);
            }

            // Search areas around nearby sectors can overlap and add the same ZDO twice; Distinct
            // uses the struct's default field-wise equality to remove these repeats.
            var enabledWards = allObjectsInSectors
                .Where(zdo => zdo.GetPrefab() == StableHashes.WardPrefab)
                .Where(zdo => zdo.GetBool(StableHashes.ENABLED))
                .Select(zdo => new WardHolder
                { Position = zdo.GetPosition(), Uid = zdo.m_uid })
                .Distinct()
                .ToList();

            return enabledWards;
        }

        /// <summary>
        /// Height is ignored, and a point exactly at the radius counts as outside because the
        /// comparison is strict.
        /// </summary>
        public static bool IsInside(Vector3 center, Vector3 target)
            => Utils.DistanceXZ(center, target) < WardOffRaids.Instance.WardRadius;
    }

    /// <summary>
    /// Pairs a ward's position with its ZDO ID; the comparer methods match on the ID alone.
    /// </summary>
    public struct WardHolder : IEqualityComparer<WardHolder>
    {
        public Vector3 Position;

        public ZDOID Uid;

        public bool Equals(WardHolder x, WardHolder y) => x.Uid.Equals(y.Uid);

        public int GetHashCode(WardHolder obj) => obj.Uid.GetHashCode();
    }
}
