/*
 * Tutorial step that reveals the quick-buy button on the first money-added event of any amount or
 * type, then on each tavern refresh finishes once the quick-purchase count reads zero.
 */
using CoreScripts.PlayerData;
using DG.Tweening;
using Game.Enums;
using Tutorial.Enums;
using UnityEngine;

namespace Tutorial.Scenarios
{
    public class BuyHeroScenario : BaseTutorialScenario
    {
        [SerializeField] GameObject QuickBuyHeroButton;

        public override TypeTutorialScenario GetTypeTutorialScenario => TypeTutorialScenario.BuyShuttle;

        public override bool TryToActivateTutorialScenario()
        {
            PlayerData.DataResources.AddMoneyEvent += TryToStart;
            return false;
        }

        void TryToStart(double money, TypeMoney type)
        {
            // Unsubscribing first makes this handler run only once.
            PlayerData.DataResources.AddMoneyEvent -= TryToStart;
            QuickBuyHeroButton.SetActive(true);
            PlayerData.DataResources.TavernRefreshedEvent += CheckTavern;
        }

        private void CheckTavern()
        {
            // Any other count leaves the tavern listener in place for the next refresh.
            if (PlayerData.DataStatistic.NumberOfQuickHeroPurchases == 0)
            {
                PlayerData.DataResources.TavernRefreshedEvent -= CheckTavern;
                // Untagged is Unity's built-in default tag, replacing whatever tag the button had.
                QuickBuyHeroButton.transform.tag = "Untagged";
                tutorialHand.StopClicking();
                FinishTutorial();
            }
        }
    }
}
