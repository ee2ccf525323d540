/*
 * Tutorial step that waits until no popups are open and the collection holds at least 7 creatures,
 * then pulses and highlights a button until PilotsPopup opens, shows tutorial message 2 and
 * finishes.
 */
using CoreScripts.PlayerData;
using DG.Tweening;
using Game.Tavern;
using Tutorial.Enums;
using UI.Popups.Core;
using UnityEngine;
namespace Tutorial.Scenarios
{
    public class BuyAutopilotScenario : BaseTutorialScenario
    {
        [SerializeField] Transform Button;
        [SerializeField] GameObject Highlight;

        public override TypeTutorialScenario GetTypeTutorialScenario => TypeTutorialScenario.Upgrades;

        /// <summary>
        /// Returns false because the step only arms a listener here; it starts later from
        /// TryToStart.
        /// </summary>
        public override bool TryToActivateTutorialScenario()
        {
            BasePopup.NumberOfPopupsChangedEvent += TryToStart;
            return false;
        }

        void TryToStart(int count)
        {
            if (count == 0)
            {
                // With fewer than 7 creatures the handler stays subscribed and retries on the next
                // popup count change.
                if (PlayerData.DataProgress.CreatureCollection.GetNumberOfCreaturesInCollection < 7)
                    return;

                StartTutorial();

                BasePopup.NumberOfPopupsChangedEvent -= TryToStart;
                
                Button.DOScale(Vector3.one * 1.2f, 0.8f).SetEase(Ease.InOutFlash).SetLoops(-1, LoopType.Yoyo);
                Highlight.SetActive(true);
                PilotsPopup.OnOpened += ShowGuy;
            }
        }

        private void ShowGuy()
        {
            // Killing the endless pulse does not restore the button's size, so scale is set back
            // to one here.
            Button.localScale = Vector3.one;
            Highlight.SetActive(false);
            Button.DOKill();
            TutorialController.GetTutorialPopup().SetTutorialStage(2);
            PilotsPopup.OnOpened -= ShowGuy;
            FinishTutorial();
        }
    }
}
