/*
 * Tutorial step armed on the coins-per-second not-efficient event; once the collection holds at
 * least 8 creatures it pulses and highlights a button, and when UpgradesPopup opens it restores
 * the button, shows tutorial message 3 and finishes.
 */
using CoreScripts.PlayerData;
using DG.Tweening;
using Game.Tavern;
using Tutorial.Enums;
using UI.Popups.Core;
using UnityEngine;

namespace Tutorial.Scenarios
{
    public class BuyPlanetUpgrade : BaseTutorialScenario
    {
        [SerializeField] Transform Button;
        [SerializeField] GameObject Highlight;
        public override TypeTutorialScenario GetTypeTutorialScenario => TypeTutorialScenario.PlanetUpgrades;

        public override bool TryToActivateTutorialScenario()
        {
            PlayerData.DataResources.CoinsPerSecond.OnNotEfficient += TryToStart;
            return false;
        }

        void TryToStart()
        {
            // Below 8 creatures the listener stays and the check repeats on the next event.
            if (PlayerData.DataProgress.CreatureCollection.GetNumberOfCreaturesInCollection < 8)
                return;

            StartTutorial();

            PlayerData.DataResources.CoinsPerSecond.OnNotEfficient -= TryToStart;

            Button.DOScale(Vector3.one * 1.2f, 0.8f).SetEase(Ease.InOutFlash).SetLoops(-1, LoopType.Yoyo);
            Highlight.SetActive(true);
            UpgradesPopup.OnOpened += ShowGuy;
        }

        private void ShowGuy()
        {
            // Scale goes back to one because killing the endless pulse leaves it mid-animation.
            Button.localScale = Vector3.one;
            Highlight.SetActive(false);
            Button.DOKill();
            TutorialController.GetTutorialPopup().SetTutorialStage(3);
            UpgradesPopup.OnOpened -= ShowGuy;
            FinishTutorial();
        }
    }
}
