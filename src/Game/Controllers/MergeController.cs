/*
 * Handles dropping a unit from one tavern cell onto another. An empty target receives the moved
 * unit, unless certain tutorial scenarios are active. Two shuttles with the same id merge into one
 * shuttle with the next id on the target cell. A merge also updates statistics and the creature
 * collection, removes both old shuttles from the space controller, and plays a sound.
 */
using CoreScripts.PlayerData;
using CoreScripts.PlayerData.SaveModels.GameItems;
using Game.Enums;
using Game.Space;
using Game.Tavern;
using Game.Units;
using Tutorial;
using UnityEngine;

namespace Game.Controllers
{
    public class MergeController : MonoBehaviour
    {
        [SerializeField]
        private SoundName newShipSound;
        [SerializeField]
        private SpaceController spaceController;

        public void Init()
        {
        }

        public void TryMerge(TavernCell source, TavernCell target)
        {
            // Dropping a unit back on its own cell does nothing.
            if (source == target)
            {
                return;
            }

            if (target.IsEmpty)
            {
                Replace(source, target);
                return;
            }

            Unit sourceUnit = source.GetActualUnit;
            Unit targetUnit = target.GetActualUnit;
            // Units of different types never merge or swap, and a same-type drop onto an occupied
            // cell only proceeds for shuttles.
            if (sourceUnit.GetTypeGameUnit != targetUnit.GetTypeGameUnit)
            {
                return;
            }

            if (sourceUnit.GetTypeGameUnit == TypeGameUnit.Shuttle)
            {
                MergeHeroes(source, target);
            }
        }

        private void Replace(TavernCell source, TavernCell target)
        {
            // Moving is blocked during the SendToSpace and MergeShuttles tutorial scenarios.
            if (TutorialController.IsTutorialActive())
            {
                if (TutorialController.GetActiveTypeTutorialScenario == Tutorial.Enums.TypeTutorialScenario.SendToSpace)
                {
                    return;
                }

                if (TutorialController.GetActiveTypeTutorialScenario == Tutorial.Enums.TypeTutorialScenario.MergeShuttles)
                {
                    return;
                }
            }

            // The source is cleared only if writing to the target succeeded, so a failed move
            // leaves the unit where it was.
            if (CoreScripts.PlayerData.PlayerData.DataResources.SetUnitDataToTavernPlace(source.GetActualUnit.GetGameUnitData, target.GetIndex))
            {
                CoreScripts.PlayerData.PlayerData.DataResources.SetUnitDataToTavernPlace(unitData: null, source.GetIndex);
            }
        }

        private void MergeHeroes(TavernCell source, TavernCell target)
        {
            ShuttleGameUnitData shuttle1 = source.GetActualUnit.GetGameUnitData as ShuttleGameUnitData;
            ShuttleGameUnitData shuttle2 = target.GetActualUnit.GetGameUnitData as ShuttleGameUnitData;

            // Only equal ids merge; for example two id 3 shuttles produce id 4, while ids 3 and 4
            // leave both cells unchanged.
            if (shuttle1.GetId != shuttle2.GetId)
            {
                return;
            }
            PlayerData.DataStatistic.AddNumberOfHandMerges();
            int newShuttleId = shuttle1.GetId + 1;

            // The source is cleared, and the target's place is filled by the new hero. Adding the
            // new id to the collection can raise the new-hero event that GameController listens
            // to.
            CoreScripts.PlayerData.PlayerData.DataResources.ClearPlaceAtTheTavern(source.GetIndex);
            CoreScripts.PlayerData.PlayerData.DataResources.AddNewHeroToTavern(newShuttleId, target.GetIndex);
            CoreScripts.PlayerData.PlayerData.DataProgress.CreatureCollection.TryAddCreatureToCollection(newShuttleId);

            // Both old shuttles are removed from space using their data objects.
            spaceController.RemoveShuttle(shuttle1);
            spaceController.RemoveShuttle(shuttle2);
            SoundController.Play2D(newShipSound);
        }
    }
}
