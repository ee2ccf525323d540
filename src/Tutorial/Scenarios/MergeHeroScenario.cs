/*
 * Merge tutorial step that counts as started as soon as it is activated and ends on one of two
 * paths. If a new hero opens before 5 deliveries, CheckMerge finishes it without showing anything.
 * Otherwise, at 5 deliveries the hand flies in to cell2 and then loops a drag from cell2 to cell1,
 * and the next tavern refresh stops the hand and finishes. Both paths show tutorial message 1.
 */
using CoreScripts.PlayerData;
using DG.Tweening;
using Game.Enums;
using Game.Tavern;
using System;
using Tutorial.Enums;
using UnityEngine;

namespace Tutorial.Scenarios
{
    public class MergeHeroScenario : BaseTutorialScenario
    {
        [SerializeField] TavernCell cell1;
        [SerializeField] TavernCell cell2;

        public override TypeTutorialScenario GetTypeTutorialScenario => TypeTutorialScenario.MergeShuttles;

        public override bool TryToActivateTutorialScenario()
        {
            PlayerData.DataResources.NumberOfDeliveriesChangedEvent += ShowHand;

            PlayerData.DataProgress.CreatureCollection.NewHeroOpenedEvent += CheckMerge;

            // True tells the controller the step is engaged now, so it becomes the active scenario
            // at once.
            return true;
        }

        private void CheckMerge(int id)
        {
            PlayerData.DataProgress.CreatureCollection.NewHeroOpenedEvent -= CheckMerge;

            PlayerData.DataResources.NumberOfDeliveriesChangedEvent -= ShowHand;
            TutorialController.GetTutorialPopup().SetTutorialStage(1);
            FinishTutorial();
        }

        public void ShowHand()
        {
            // Below 5 deliveries the handler stays subscribed and checks again on the next change.
            if (PlayerData.DataResources.GetNumberOfDeliveries < 5)
                return;

            // Only a hidden hand is placed at a random off-screen point; a hand already visible
            // starts its flight from where it is.
            if (!tutorialHand.gameObject.activeSelf)
            {
                tutorialHand.gameObject.SetActive(true);
                tutorialHand.transform.position = tutorialHand.GetFarPosition();
            }

            // Dropping CheckMerge here leaves the tavern refresh as the only way to finish once
            // the hand is shown.
            PlayerData.DataResources.NumberOfDeliveriesChangedEvent -= ShowHand;
            PlayerData.DataProgress.CreatureCollection.NewHeroOpenedEvent -= CheckMerge;

            // The Tappable tag on cell2 lasts while the hand guides the drag and is reset to
            // Untagged in MergeHandler.
            cell2.gameObject.tag = "Tappable";
            tutorialHand.Move(cell2.transform.position, 1, true, HandAboveCell2);
            PlayerData.DataResources.TavernRefreshedEvent += MergeHandler;
        }

        public void HandAboveCell2()
        {
            tutorialHand.StopMove();
            // Positions are lambdas so the slide follows the cells' current screen positions each
            // frame.
            Func<Vector3> getFirstPosition = () => Camera.main.WorldToScreenPoint(cell2.transform.position);
            Func<Vector3> getSecondPosition = () => Camera.main.WorldToScreenPoint(cell1.transform.position);
            tutorialHand.StartSliding(getFirstPosition, getSecondPosition);
        }

        public void MergeHandler()
        {
            PlayerData.DataResources.TavernRefreshedEvent -= MergeHandler;
            tutorialHand.StopMove();
            tutorialHand.StopSliding();
            tutorialHand.gameObject.SetActive(false);
            cell2.gameObject.tag = "Untagged";
            TutorialController.GetTutorialPopup().SetTutorialStage(1);
            FinishTutorial();
        }
    }
}
