/*
 * Opens each game-scene popup through the base OpenPopup and then hands it the data it needs. Each
 * method casts the returned BasePopup to a concrete type, so the prefab mapped for that type must
 * carry that component or the cast throws.
 */
using CoreScripts;
using CoreScripts.PlayerData;
using CoreScripts.PlayerData.SaveModels.GameItems;
using CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas;
using CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas.Other;
using UI.Popups.Core;
using UI.Popups.Enums;
using UI.Popups.GameScenePopups;
using Game.Enums;

namespace UI.Popups.Controllers
{
    public class GameScenePopupController : PopupsController
    {
        /// <summary>
        /// Back presses do nothing here; each popup reacts through its own BasePopup.OnBackPress
        /// subscription.
        /// </summary>
        protected override void OnBackPressHandler()
        {

        }

        public void OpenStartCollectPopup(double coins)
        {
            StartCollectPopup popup = (StartCollectPopup)OpenPopup(TypePopup.StartCollect);
            popup.SetCoins(coins);
        }

        public void OpenNewHeroPopup(int idNewHero)
        {
            NewShuttlePopup popup = (NewShuttlePopup)OpenPopup(TypePopup.NewHeroPopup);
            // The location popup follows a new-hero popup only after it closes, and only for ids
            // 0, 5 and 10 (multiples of five below 15).
            popup.ClosedEvent += (p)=>
            {
                if (idNewHero % 5==0 && idNewHero <15)
                    OpenNewLocationPopup((int)PlayerData.DataSpace.GetIdActualLocation);
            };
            // The data is set after the popup is shown, because OpenPopup already calls SafeShow.
            popup.SetIdNewShuttle(idNewHero);
        }

        public void OpenNoSpacePopup()
        {
	        OpenPopup(TypePopup.NoSpace);
        }

        public void OpenPlayerLevelUpPopup(PlayerLevelUpData levelUpData)
        {
	        PlayerLevelUpPopup popup = (PlayerLevelUpPopup)OpenPopup(TypePopup.PlayerLevelUp);
	        popup.SetLevel(PlayerData.DataResources.GetPlayerLevel, levelUpData);
        }
        
        public void OpenDiscordPopup()
        {
	        OpenPopup(TypePopup.DiscordPopup);
        }

        public void OpenStorePopup()
        {
            StorePopup popup = (StorePopup)OpenPopup(TypePopup.StorePopup);
            popup.InitializeStoreContent();
        }

        public void OpenNewLocationPopup(int actualLocation)
        {
	        NewLocationPopup popup = (NewLocationPopup) OpenPopup(TypePopup.NewLocation);
	        popup.SetLocation(actualLocation);
        }

        public void OpenUpgradePopup()
        {
            UpgradesPopup popup = (UpgradesPopup)OpenPopup(TypePopup.Upgrades);
            popup.InitializeContent();
        }

        public void OpenPilotsPopup()
        {
            PilotsPopup popup = (PilotsPopup)OpenPopup(TypePopup.Pilots);
            popup.InitializeContent();
        }
    }
}
