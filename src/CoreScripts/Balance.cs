using System;
using CoreScripts.PlayerData.SaveModels.PlayerDatas;
using Game;
using Game.Enums;

namespace CoreScripts
{
    /// <summary>
    /// Цены и награды по значениям RemoteBalance.Values
    /// </summary>
    public static class Balance
    {
        private static RemoteValues Values => RemoteBalance.Values;

        /// <summary>
        /// Скорость корабля на орбите, градусов в секунду
        /// </summary>
        public static float GetOrbitalSpeed(int idShuttle)
        {
            return (float)(Values.ShuttleSpeedBase * Math.Pow(Values.ShuttleSpeedRate, idShuttle));
        }

        public static double GetShuttleLoad(int idShuttle)
        {
            return Values.ShuttleLoadBase * Math.Pow(Values.ShuttleLoadRate, idShuttle);
        }

        public static double GetReward(double mails)
        {
            return mails * Values.MailPrice;
        }

        public static double GetPriceShuttle(int idShuttle)
        {
            CreatureCollectionItem item = PlayerData.PlayerData.DataProgress.CreatureCollection.GetCreatureCollectionItem(idShuttle);
            int timesPurchased = item?.TimesPurchased ?? 0;

            return GameHelper.GetNumberAsFormatPrice(Values.ShuttlePriceBase * Math.Pow(Values.ShuttlePriceRate, idShuttle)
                                                     * Math.Pow(Values.ShuttleRepeatPriceRate, timesPurchased));
        }

        /// <summary>
        /// Корабль для быстрой покупки: отстает от лучшего открытого на ShuttleShopLag
        /// </summary>
        public static int GetOptimalShuttleId()
        {
            int bestShuttle = PlayerData.PlayerData.DataProgress.CreatureCollection.GetNumberOfCreaturesInCollection - 1;

            return Math.Max(0, bestShuttle - Values.ShuttleShopLag);
        }

        /// <summary>
        /// Место в таверне стоит как корабль его номера
        /// </summary>
        public static double GetPriceOfShipyardPlace(int idPlace)
        {
            return GameHelper.GetNumberAsFormatPrice(Values.ShuttlePriceBase * Math.Pow(Values.ShuttlePriceRate, idPlace));
        }

        public static ulong GetTargetDeliveriesForNextLevel(int levelOfPlayer)
        {
            return (ulong)Math.Round(Values.LevelAmountBase * Math.Pow(Values.LevelAmountRate, levelOfPlayer - 1));
        }

        public static double GetPriceForUpgradeShuttleClass(int idClass)
        {
            int level = PlayerData.PlayerData.DataProgress.GetRocketClassData(idClass).LevelOfMaxMailValues;
            RemoteValues.PlanetValues planet = Values.PlanetBalance[idClass];

            return GameHelper.GetNumberAsFormatPrice(planet.ShuttleUpgradeBase * Math.Pow(planet.ShuttleUpgradeRate, level));
        }

        public static double GetPriceOfAutopilot()
        {
            int level = PlayerData.PlayerData.DataProgress.GetLevelOfImprovement(TypeImprovement.Autopilot);
            int purchases = level == 0 ? 0 : level - 4;

            return GameHelper.GetNumberAsFormatPrice(Values.AutoPilotBase * Math.Pow(Values.AutoPilotRate, purchases));
        }
    }
}
