/*
 * Tutorial step started as soon as it is activated: it shows tutorial message 0, then after 0.2 s
 * points the triangle at the first non-empty tavern cell, and on the next change of space places
 * records the first send to space and finishes.
 */
using CoreScripts.PlayerData;
using DG.Tweening;
using Game.Enums;
using Game.Tavern;
using Tutorial.Enums;
using UnityEngine;

namespace Tutorial.Scenarios
{
    public class SendToSpaceScenario : BaseTutorialScenario
    {
        [SerializeField] TavernController tavern;
        [SerializeField] Transform partyPlace;

        TavernCell notEmptyCell;

        public override TypeTutorialScenario GetTypeTutorialScenario => TypeTutorialScenario.SendToSpace;

        public override bool TryToActivateTutorialScenario()
        {
            StartTutorial();
            return true;
        }

        protected override void StartTutorial()
        {
            base.StartTutorial();
            TutorialController.GetTutorialPopup().SetTutorialStage(0);

            // The final true makes the delay ignore Time.timeScale; the cell is looked up when the
            // delay ends, not when the step starts.
            DOVirtual.DelayedCall(0.2f, () =>
            {
                notEmptyCell = tavern.GetFirstNotEmptyCell();
                SetHandAboveCell1();
            }, true);
        }

        private void SetHandAboveCell1()
        {
            tutorialTriangle.PointAt(notEmptyCell.transform.position);
            PlayerData.DataSpace.ChangedSpacePlacesEvent += PartyRefreshed;
        }

        private void PartyRefreshed()
        {
            // Unsubscribing first makes only the first change count.
            PlayerData.DataSpace.ChangedSpacePlacesEvent -= PartyRefreshed;
            PlayerData.DataProgress.UsersPathData.FirstSendingToSpaceIsComplete();
            tutorialTriangle.Stop();

            FinishTutorial();
        }
    }
}
