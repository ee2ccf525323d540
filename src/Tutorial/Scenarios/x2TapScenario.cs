/*
 * Tutorial step that waits for the first change of space places, then plays a clicking hand at the
 * screen point of world (0,1,0) until SpaceController reports a speed-up, and then hides the hand
 * and finishes.
 */
using CoreScripts.PlayerData;
using DG.Tweening;
using Game.Enums;
using Game.Space;
using Game.Tavern;
using Tutorial.Enums;
using UnityEngine;

namespace Tutorial.Scenarios
{
    public class x2TapScenario: BaseTutorialScenario
    {
        public override TypeTutorialScenario GetTypeTutorialScenario => TypeTutorialScenario.x2Tap;

        public override bool TryToActivateTutorialScenario()
        {
            PlayerData.DataSpace.ChangedSpacePlacesEvent += TryToStart;
            return false;
        }

        void TryToStart()
        {
            StartTutorial();

            tutorialHand.gameObject.SetActive(true);
            // Zero-duration move; Clicking must come after it because Move stops any click
            // sequence. 100 loops at speed 1 last about 80 s.
            tutorialHand.Move(Vector3.up, 0, true);
            tutorialHand.Clicking(100);
            PlayerData.DataSpace.ChangedSpacePlacesEvent -= TryToStart;
            SpaceController.OnSpeedUp += Check2xTap;
        }

        private void Check2xTap()
        {
            SpaceController.OnSpeedUp -= Check2xTap;
            tutorialHand.StopMove();
            tutorialHand.StopClicking();
            tutorialHand.gameObject.SetActive(false);
            FinishTutorial();
        }
    }
}
