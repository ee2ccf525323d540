/*
 * Fills the store with one StoreItem for each shuttle id from 0 up to the number of creatures in
 * the collection, and buys shuttles for them. TryBuyShuttle checks for tavern space before taking
 * coins, so a full tavern costs nothing. After payment it counts the purchase on the collection
 * item, adds the shuttle to the tavern and counts a store coin purchase.
 */
using CoreScripts;
using CoreScripts.PlayerData;
using Game.Enums;
using UI.Popups.Core.AnimatedPopups;
using UnityEngine;

namespace UI.Popups.GameScenePopups
{
    /// <summary>
    /// Магазин кораблей: все корабли до лучшего открытого
    /// </summary>
    public class StorePopup : ScaleGrowingPopup
    {
        [SerializeField] private StoreItem prefabOfItem;
        [SerializeField] private Transform content;

        public void InitializeStoreContent()
        {
            int numberOfShuttles = PlayerData.DataProgress.CreatureCollection.GetNumberOfCreaturesInCollection;

            for (int idShuttle = 0; idShuttle < numberOfShuttles; idShuttle++)
                Instantiate(prefabOfItem, content).Init(idShuttle, TryBuyShuttle);
        }

        private bool TryBuyShuttle(int idShuttle)
        {
            if (!PlayerData.DataResources.HasEmptyPlacesAtTheTavern())
                return false;

            if (!PlayerData.DataResources.RemoveMoney(Balance.GetPriceShuttle(idShuttle), TypeMoney.Coin))
                return false;

            PlayerData.DataProgress.CreatureCollection.GetCreatureCollectionItem(idShuttle).TimesPurchased++;
            PlayerData.DataResources.AddNewHeroToTavern(idShuttle);
            PlayerData.DataStatistic.NumberOfStoreCoinPurchases++;

            return true;
        }
    }
}
