/*
 * Timers section of the save: the timer list, which is null in a fresh instance, and save
 * timestamps.
 */
using System.Collections.Generic;

namespace CoreScripts.PlayerData.SaveModels.PlayerDatas
{
    public class PlayerTimersData
    {
        public List<TimerObject> Timers;
        /// <summary>
        /// Синхронизированное время последнего сохранения
        /// </summary>
        public double SaveTime;
        public double NewSaveTime;
    }
}
