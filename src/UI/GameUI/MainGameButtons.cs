/*
 * Keeps the main screen's store and quick-buy buttons in step with money, tavern space, collection
 * size and progress flags. Init subscribes handlers to money, tavern, new-hero and path events,
 * then runs each check once so the buttons start out correct. Quick buy takes the shuttle chosen
 * by Balance.GetOptimalShuttleId and charges its coin price. It then places the shuttle in the
 * tavern, bumps the collection and statistics counters, and refreshes the button.
 */
using CoreScripts;
using CoreScripts.PlayerData;
using Game.Units;
using UI.Popups.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace UI.GameUI
{
    public class MainGameButtons : MonoBehaviour
    {
        [SerializeField] private Button shuttleStoreButton;
        [SerializeField] private Button buyShuttleButton;
        [SerializeField] private DataBaseOfUnits shuttleDB;
        [SerializeField] private Image imageOfHero;
        [SerializeField] private Text priceOfHero;
        [SerializeField] private Button upgradeStoreButton;
        [SerializeField] private Button pilotsStoreButton;
        private UsersPathElement shuttlesStoreUsersPath;

        public void Init()
        {
            PlayerData.DataResources.TavernRefreshedEvent += CheckAvailableBuyHeroButton;
            PlayerData.DataResources.ChangedMoneyValue += (typeMoney) =>
            {
                CheckAvailableBuyHeroButton();
                CheckPilotsButton();
            };
            PlayerData.DataProgress.CreatureCollection.NewHeroOpenedEvent += (shuttle) =>
            {
                CheckPilotsButton();
            };
            // The upgrades check hangs only on new heroes, not on money, because it depends only
            // on collection size.
            PlayerData.DataProgress.CreatureCollection.NewHeroOpenedEvent += (shuttle) => { CheckUpgradesButton(); };
            CheckUpgradesButton();

            CheckAvailableBuyHeroButton();
            CheckPilotsButton();

            shuttlesStoreUsersPath = shuttleStoreButton.GetComponent<UsersPathElement>();
            // The shuttle store stays hidden until the path flag is set. Only then is
            // CheckVisibleOfShuttleStore subscribed, so a player who already qualifies sees the
            // button plainly, without the new-item animation.
            if (!PlayerData.DataProgress.UsersPathData.DidPlayerGetTheShuttleOf5ThLevel)
            {
                PlayerData.DataProgress.UsersPathData.UserPathStateChangedEvent += CheckVisibleOfShuttleStore;
                shuttlesStoreUsersPath.Hide();
            }
            else
            {
                shuttlesStoreUsersPath.Show();
            }
        }

        private void CheckVisibleOfShuttleStore()
        {
            if (!PlayerData.DataProgress.UsersPathData.DidPlayerGetTheShuttleOf5ThLevel)
            {
                return;
            }

            // Unsubscribes once the flag holds, so the reveal animation plays a single time.
            PlayerData.DataProgress.UsersPathData.UserPathStateChangedEvent -= CheckVisibleOfShuttleStore;
            shuttlesStoreUsersPath.ShowAsNew();
        }

        private void CheckAvailableBuyHeroButton()
        {
            int idOptimalShuttle = Balance.GetOptimalShuttleId();
            imageOfHero.sprite = shuttleDB.GetUnit(idOptimalShuttle);

            // This method only hides the button before the SendToSpace tutorial step; it never
            // activates it.
            if (!Tutorial.TutorialController.IsTutorialStepPass(Tutorial.Enums.TypeTutorialScenario.SendToSpace))
                buyShuttleButton.gameObject.SetActive(false);
            
            // Interactable needs enough coins for the current price, and the next line ANDs in a
            // free tavern place.
            buyShuttleButton.interactable = PlayerData.DataResources.IsEnoughMoneyForRemove(PriceForNextHero, Game.Enums.TypeMoney.Coin);
            buyShuttleButton.interactable = buyShuttleButton.interactable & PlayerData.DataResources.HasEmptyPlacesAtTheTavern();

            priceOfHero.text = Game.GameHelper.FormatBigNumeric(PriceForNextHero);
        }

        public void TryBuyHero()
        {
            int idOptimalShuttle = Balance.GetOptimalShuttleId();
            // The optimal id is read before the charge and used for the grant, while the price
            // comes from PriceForNextHero, which looks the id up again. A failed removal ends the
            // purchase before anything is added.
            if (!PlayerData.DataResources.RemoveMoney(PriceForNextHero, Game.Enums.TypeMoney.Coin)) return;

            PlayerData.DataResources.AddNewHeroToTavern(idOptimalShuttle, -1, 1);
            PlayerData.DataProgress.CreatureCollection.GetCreatureCollectionItem(idOptimalShuttle).TimesPurchased++;
            PlayerData.DataStatistic.NumberOfQuickHeroPurchases++;

            // Refreshes at once, since the price and the tavern space may have changed.
            CheckAvailableBuyHeroButton();
        }

        /// <summary>
        /// Recomputed on every read from the current optimal shuttle, so it follows any change in
        /// that choice.
        /// </summary>
        private double PriceForNextHero
        {
            get
            {
                int idOptimalShuttle = Balance.GetOptimalShuttleId();
                return Balance.GetPriceShuttle(idOptimalShuttle);
            }
        }

        private void CheckPilotsButton()
        {
            // More than six means the pilots store appears from the seventh creature on.
            if (PlayerData.DataProgress.CreatureCollection.GetNumberOfCreaturesInCollection > 6)
                pilotsStoreButton.gameObject.SetActive(true);
            else
                pilotsStoreButton.gameObject.SetActive(false);
        }

        private void CheckUpgradesButton()
        {
            // More than seven means the upgrades store appears from the eighth creature on.
            if (PlayerData.DataProgress.CreatureCollection.GetNumberOfCreaturesInCollection > 7)
                upgradeStoreButton.gameObject.SetActive(true);
            else
                upgradeStoreButton.gameObject.SetActive(false);
        }
    }
}
