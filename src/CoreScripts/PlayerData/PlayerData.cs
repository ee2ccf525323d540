/*
 * Loads the player's save under a single key, builds one wrapper per section of the loaded model,
 * and writes the whole model back on Save. Init must run before any Data property is read, since
 * those properties stay null until then. For a new player, Init also sets starting money, adds a
 * first planet, adds collection entry 0 and puts two heroes into the tavern. The seeding goes
 * through the wrappers, so they are built first. After that, Init raises PlayerDataInitedEvent.
 * Save first updates money and the save time in the model, then passes the model to
 * SaveController.
 */
using System;
using CoreScripts.PlayerData.SaveModels;
using CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas;
using CoreScripts.Saves;
using Dordevel.Time_Management.Core;

namespace CoreScripts.PlayerData
{
    /// <summary>
    /// Данные игрока: загрузка, доступ через обертки и сохранение под ключом "Data"
    /// </summary>
    public static class PlayerData
    {
        private const string SaveKey = "Data";

        /// <summary>
        /// The single loaded model; every wrapper created in Init is built from its sections, so
        /// replacing it without rebuilding the wrappers would split them from what Save writes.
        /// </summary>
        private static PlayerSaveData saveData;

        /// <summary>
        /// Событие, срабатывающее, когда данные игрока загружены
        /// </summary>
        public static event Action PlayerDataInitedEvent;

        public static PlayerProgressDataWrapper DataProgress { get; private set; }
        public static PlayerResourcesDataWrapper DataResources { get; private set; }
        public static PlayerSpaceDataWrapper DataSpace { get; private set; }
        public static PlayerStatisticDataWrapper DataStatistic { get; private set; }
        public static PlayerTimersDataWrapper DataTimers { get; private set; }

        /// <summary>
        /// Синхронизированное время последнего сохранения
        /// </summary>
        public static double GetSyncTimeOfLastSave
        {
            // Goes through DataTimers, so reading or writing this before Init throws a
            // NullReferenceException.
            get { return DataTimers.SaveTime; }
            set { DataTimers.SaveTime = value; }
        }

        public static void Init()
        {
            // A null result means there is no save yet, and the player is treated as new.
            saveData = SaveController.LoadPrefData<PlayerSaveData>(SaveKey);
            bool isNewPlayer = saveData == null;
            if (isNewPlayer)
            {
                saveData = new PlayerSaveData();
                // Starting money is read from RemoteBalance at this moment, into the raw model
                // before any wrapper exists.
                saveData.Resources.Money = RemoteBalance.Values.StartingMoney;
            }

            DataProgress = new PlayerProgressDataWrapper(saveData.Progress);
            DataResources = new PlayerResourcesDataWrapper(saveData.Resources);
            // Unlike the others, the space wrapper also receives the resources section.
            DataSpace = new PlayerSpaceDataWrapper(saveData.Space, saveData.Resources);
            DataStatistic = new PlayerStatisticDataWrapper(saveData.Statistic);
            DataTimers = new PlayerTimersDataWrapper(saveData.Timers);

            if (isNewPlayer)
            {
                DataResources.PlanetsDataWrapper.AddNewPlanet();
                // два корабля: обучение отправляет в космос первый, потом объединяет его со вторым
                DataProgress.CreatureCollection.TryAddCreatureToCollection(0);
                DataResources.AddNewHeroToTavern(0, 0);
                DataResources.AddNewHeroToTavern(0, 1);
            }

            // Raised for both new and returning players, after every Data property is set, so
            // subscribers can use any of them.
            PlayerDataInitedEvent?.Invoke();
        }

        /// <summary>
        /// Сохранить данные игрока
        /// </summary>
        /// <param name="isForced">Сохранение по важному событию; сейчас любое сохранение пишется сразу</param>
        public static void Save(bool isForced = false)
        {
            // Calling Save before Init writes nothing.
            if (saveData == null)
                return;

            // The resources wrapper refreshes the saved money before the model is written.
            DataResources.RefreshSaveMoney();
            // Stamps synchronized time, which GetSyncTimeOfLastSave later reads back through
            // DataTimers.
            saveData.Timers.SaveTime = TimeController.Instance.GetCurrentTime();

            SaveController.SavePrefData(SaveKey, saveData);
        }
    }
}
