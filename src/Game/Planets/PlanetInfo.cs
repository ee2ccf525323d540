/*
 * Keeps one planet's indicator in step with its mail stock. On enable it spawns the indicator
 * once, subscribes to planet resource changes and refreshes at once. Each refresh compares the
 * planet's own production with the combined collection rate of the shuttles whose class equals
 * this planet's id.
 */
using CoreScripts;
using CoreScripts.PlayerData;
using CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas.Other;
using Game.Space;
using UnityEngine;
using UI;

namespace Game.Planets
{
    public class PlanetInfo : MonoBehaviour
    {
        [SerializeField] private int idPlanet;
        [SerializeField] private PlanetIndicator indicatorPrefab;

        private PlanetIndicator planetIndicator;
        

        private void Refresh(int idPlanet)
        {
            // The event is shared by all planets, so calls for other ids are ignored.
            if (idPlanet != this.idPlanet)
                return;

            double mails = PlayerData.DataResources.PlanetsDataWrapper.GetMailsOfPlanet(idPlanet);
            double maxMails = PlayerData.DataResources.PlanetsDataWrapper.GetMaxMailsOfPlanet(idPlanet);
            
            double mps = PlayerData.DataResources.PlanetsDataWrapper.GetMailsPerSecondOfPlanet(idPlanet);
            double shuttlesMps = 0;

            foreach (var shuttleGameUnitData in PlayerData.DataSpace.GetAllShuttlesOfClass(this.idPlanet))
            {
                double efficiency = CoinsPerSecond.GetPlanetEfficiency(shuttleGameUnitData.ShuttleClass);

                double mailsPerOrbit = shuttleGameUnitData.MaxMailsValue * efficiency;
                // Seconds per orbit: with orbital speed 36 and SpeedMultiplier 2, orbitTime is 360
                // / 36 / 2 = 5.
                float orbitTime = 360f / Balance.GetOrbitalSpeed(shuttleGameUnitData.GetId) / SpaceShuttle.SpeedMultiplier;

                shuttlesMps += mailsPerOrbit / orbitTime;
            }
            
            // The gauge shows the emptied share, e.g. 25 of 100 mails gives 0.75; the warning is
            // raised when shuttles collect faster than the planet produces.
            planetIndicator.SetValues((float) (1 - (mails / maxMails)), GameHelper.FormatBigNumeric(mails, true), shuttlesMps > mps);
        }

        void OnDisable()
        {
            PlayerData.DataResources.PlanetsDataWrapper.PlanetResourcesChangedEvent -= Refresh;
        }

        void OnEnable()
        {
            if (planetIndicator == null)
            {
                planetIndicator = Instantiate(indicatorPrefab, transform);
            }

            PlayerData.DataResources.PlanetsDataWrapper.PlanetResourcesChangedEvent += Refresh;
            Refresh(idPlanet);
        }
    }
}
