using System;
using Game;
using Game.Enums;

namespace CoreScripts.PlayerData.SaveModels.GameItems
{
    public class ShuttleGameUnitData : GameUnitData
    {
        public int Id;
        /// <summary>
        /// Сколько писем шаттл берёт за облёт
        /// </summary>
        public double MaxMailsValue;
        /// <summary>
        /// Сколько писем шаттл взял в последний облёт
        /// </summary>
        public double MailsValue;

        public ShuttleGameUnitData(int id, uint uniqId)
        {
            this.Id = id;
            this.UniqId = uniqId;
        }

        public override TypeGameUnit GetTypeGameUnit => TypeGameUnit.Shuttle;

        public int GetId => this.Id;

        /// <summary>
        /// Класс шаттла; классы после последней планеты обслуживает последняя
        /// </summary>
        public int ShuttleClass => Math.Min(GameHelper.GetShuttleClass(this.Id), RemoteBalance.Values.PlanetBalance.Length - 1);

        public void RefreshMaxMailValue()
        {
            int levelOfClass = PlayerData.DataProgress.GetRocketClassData(this.ShuttleClass).LevelOfMaxMailValues;
            double upgrade = Math.Pow(RemoteBalance.Values.PlanetBalance[this.ShuttleClass].ShuttleUpgradeRate, levelOfClass);

            this.MaxMailsValue = Balance.GetShuttleLoad(this.Id) * upgrade;
        }
    }
}
