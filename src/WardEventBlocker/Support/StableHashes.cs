/*
 * Key hashes used to recognise ward objects and to read their enabled flag from ZDO data.
 */
namespace WardOffRaids.Support
{
    public static class StableHashes
    {
        public static readonly int WardPrefab = "guard_stone".GetStableHashCode();

        public const int PLAYER_ID = 892079254;
        public const int PLAYER_NAME = 2001454704;

        public const int ENABLED = 633313253;
    }
}
