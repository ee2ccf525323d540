/*
 * Root of everything stored under the save key. Each of the five sections is created on
 * construction, so a brand-new save has none of them null.
 */
using CoreScripts.PlayerData.SaveModels.PlayerDatas;

namespace CoreScripts.PlayerData.SaveModels
{
    /// <summary>
    /// Всё, что сохраняется под ключом "Data"
    /// </summary>
    public class PlayerSaveData
    {
        public PlayerProgressData Progress = new PlayerProgressData();
        public PlayerResourcesData Resources = new PlayerResourcesData();
        public PlayerSpaceData Space = new PlayerSpaceData();
        public PlayerStatisticData Statistic = new PlayerStatisticData();
        public PlayerTimersData Timers = new PlayerTimersData();
    }
}
