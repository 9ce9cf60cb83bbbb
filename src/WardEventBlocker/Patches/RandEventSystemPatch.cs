/*
 * Harmony postfix on RandEventSystem.GetPossibleRandomEvents that runs only on the server. It
 * drops every candidate event position that lies within the configured radius of an enabled ward
 * found near a character, and returns the reduced list instead of the original. WardHelper
 * supplies the wards and the distance test. When FlashWards is on, each ward that blocked at least
 * one position is flashed once through a routed RPC sent to everybody.
 */
using HarmonyLib;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WardOffRaids.Support;

namespace WardOffRaids.Patches
{
    [HarmonyPatch(typeof(RandEventSystem))]
    public class RandEventSystemPatch
    {
        [HarmonyPatch(nameof(RandEventSystem.GetPossibleRandomEvents))]
        [HarmonyPostfix]
        protected static List<KeyValuePair<RandomEvent, Vector3>> FilterEventsWithinWards(List<KeyValuePair<RandomEvent, Vector3>> originalPoints)
        {
            if (!ZNet.instance.IsServer()) return originalPoints;

            var knownWards = WardHelper.GetEnabledWardsAroundPlayers();

            WardOffRaids.Instance.Log.LogDebug($"Checking {originalPoints.Count} possible event locations " +
                $"against {knownWards.Count} enabled wards.");

            // With no enabled wards, the original list is returned as is and nothing flashes.
            if (knownWards.Count < 1) return originalPoints;

            var pointsToKeep = new List<KeyValuePair<RandomEvent, Vector3>>();
            // One ward can block several points, so its ID may be added more than once here;
            // Distinct below flashes it only once.
            var enabledWardsInsideRemovedEventRadii = new List<ZDOID>();

            foreach (var point in originalPoints)
            {
                // For example, with a radius of 32, a ward 20 units away horizontally removes the
                // point, while one 40 units away keeps it.
                var protectingWards = knownWards
                    .Where(ward => WardHelper.IsInside(ward.Position, point.Value)).ToList();
                if (protectingWards.Count > 0)
                {
                    WardOffRaids.Instance.Log.LogDebug($"Removed {point.Value} from list of potential event locations.");
                    enabledWardsInsideRemovedEventRadii.AddRange(protectingWards.Select(ward => ward.Uid));
                    continue;
                }

                pointsToKeep.Add(point);
            }

            if (WardOffRaids.Instance.FlashWards)
                foreach (var uid in enabledWardsInsideRemovedEventRadii.Distinct())
                {
                    WardOffRaids.Instance.Log.LogDebug($"Flashing ward {uid}");
                    ZRoutedRpc.instance.InvokeRoutedRPC(ZNetView.Everybody, uid, "FlashShield");
                }

            WardOffRaids.Instance.Log.LogInfo("Successfully filtered random events.");

            return pointsToKeep;
        }
    }
}
