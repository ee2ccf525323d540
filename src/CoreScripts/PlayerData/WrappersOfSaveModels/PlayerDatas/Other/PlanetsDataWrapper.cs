using System;
using System.Collections.Generic;
using CoreScripts.PlayerData.SaveModels.PlayerDatas;

namespace CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas.Other
{
    /// <summary>
    /// Письма на планетах открытых локаций (индекс планеты = индекс локации)
    /// </summary>
    public class PlanetsDataWrapper
    {
        private List<PlanetData> planetDatas;

        /// <summary>
        /// Событие, срабатывающее при изменении кол-ва писем на планете
        /// </summary>
        public event Action<int> PlanetResourcesChangedEvent;

        public PlanetsDataWrapper(List<PlanetData> planetDatas)
        {
            this.planetDatas = planetDatas;
        }

        public int GetNumberOfPlanets => this.planetDatas.Count;

        public void AddNewPlanet()
        {
            this.planetDatas.Add(new PlanetData());
            this.PlanetResourcesChangedEvent?.Invoke(this.planetDatas.Count - 1);
        }

        /// <summary>
        /// Добавить каждой планете письма за секунду, не больше её лимита
        /// </summary>
        public void AddMailsFromCoinsPerSecond()
        {
            for (int idPlanet = 0; idPlanet < this.planetDatas.Count; idPlanet++)
            {
                this.planetDatas[idPlanet].Mails = Math.Min(this.GetMaxMailsOfPlanet(idPlanet),
                    this.planetDatas[idPlanet].Mails + this.GetMailsPerSecondOfPlanet(idPlanet));
                this.PlanetResourcesChangedEvent?.Invoke(idPlanet);
            }
        }

        /// <summary>
        /// Забрать с планеты письма
        /// </summary>
        /// <returns>Сколько писем удалось забрать</returns>
        public double TakeMails(int idPlanet, double count)
        {
            double taken = Math.Min(count, this.planetDatas[idPlanet].Mails);
            this.planetDatas[idPlanet].Mails -= taken;
            this.PlanetResourcesChangedEvent?.Invoke(idPlanet);

            return taken;
        }

        public double GetMailsOfPlanet(int idPlanet) => this.planetDatas[idPlanet].Mails;

        public double GetMaxMailsOfPlanet(int idPlanet) => RemoteBalance.Values.PlanetBalance[idPlanet].MailLimit;

        public double GetMailsPerSecondOfPlanet(int idPlanet) => RemoteBalance.Values.PlanetBalance[idPlanet].MailRate;
    }
}
