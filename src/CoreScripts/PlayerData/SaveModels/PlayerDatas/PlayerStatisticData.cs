/*
 * Statistics section of the save: a session value, counters for purchases and hand merges, and a
 * popup-seen flag.
 */
namespace CoreScripts.PlayerData.SaveModels.PlayerDatas
{
    public class PlayerStatisticData
    {
        public int Session;
        public ulong NumberOfQuickHeroPurchases;
        public ulong NumberOfStoreCoinPurchases;
        public ulong NumberOfStoreDiamondPurchases;
        public ulong NumberOfHandMerges;
        public bool HasSeenDiscordPopup;
    }
}
