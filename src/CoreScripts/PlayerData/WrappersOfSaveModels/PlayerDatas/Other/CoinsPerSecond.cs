using System;
using Game.Space;

namespace CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas.Other
{
    /// <summary>
    /// Монеты в секунду, которые приносят корабли в космосе
    /// </summary>
    public class CoinsPerSecond : IDisposable
    {
        /// <summary>
        /// Событие, срабатывающее, когда планета не успевает давать письма своим кораблям
        /// </summary>
        public event Action OnNotEfficient;

        public static implicit operator double(CoinsPerSecond coinsPerSecond) => coinsPerSecond.GetValue();

        private double GetValue()
        {
            double result = 0;

            for (int i = 0; i < PlayerData.DataSpace.GetNumberOfAvailableSpacePlaces; i++)
            {
                var shuttle = PlayerData.DataSpace.GetShuttleUnitDataFromPartyPlace(i);
                if (shuttle == null)
                    continue;

                double mails = shuttle.MaxMailsValue * GetPlanetEfficiency(shuttle.ShuttleClass);
                result += Balance.GetReward(mails) / GetOrbitTime(shuttle.GetId);
            }

            for (int idPlanet = 0; idPlanet < PlayerData.DataResources.PlanetsDataWrapper.GetNumberOfPlanets; idPlanet++)
            {
                if (GetDemandOfPlanet(idPlanet) > PlayerData.DataResources.PlanetsDataWrapper.GetMailsPerSecondOfPlanet(idPlanet))
                {
                    this.OnNotEfficient?.Invoke();
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Доля писем, которую планета класса может дать своим кораблям: пока на планете есть письма - все,
        /// без писем - только то, что она производит за секунду
        /// </summary>
        public static double GetPlanetEfficiency(int shuttleClass)
        {
            var planets = PlayerData.DataResources.PlanetsDataWrapper;
            if (shuttleClass >= planets.GetNumberOfPlanets)
                return 0;

            double demand = GetDemandOfPlanet(shuttleClass);
            if (planets.GetMailsOfPlanet(shuttleClass) > 0 || demand <= 0)
                return 1;

            return Math.Min(1, planets.GetMailsPerSecondOfPlanet(shuttleClass) / demand);
        }

        /// <summary>
        /// Сколько писем в секунду хотят забрать с планеты её корабли
        /// </summary>
        private static double GetDemandOfPlanet(int idPlanet)
        {
            double demand = 0;

            foreach (var shuttle in PlayerData.DataSpace.GetAllShuttlesOfClass(idPlanet))
                demand += shuttle.MaxMailsValue / GetOrbitTime(shuttle.GetId);

            return demand;
        }

        private static double GetOrbitTime(int idShuttle) => 360f / Balance.GetOrbitalSpeed(idShuttle) / SpaceShuttle.SpeedMultiplier;

        public void Dispose()
        {
            this.OnNotEfficient = null;
        }
    }
}
