/*
 * Drives the top bar showing player level, delivery progress, coins and coins per second. Init
 * wires money add/remove, level-up and delivery events to refresh methods, then calls each one so
 * values show before any event fires. Coins per second is not event-driven: FixedUpdate rereads it
 * on every physics step.
 */
using System;
using CoreScripts;
using CoreScripts.BaseScripts;
using CoreScripts.PlayerData;
using CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas.Other;
using Game;
using Game.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace UI.GameUI
{
    public class PlayerInfoBar : MonoBehaviour
    {
        [SerializeField] private PlayerLevelInfoBlock playerLevel;
        [SerializeField] private InfoBlock coins;
        [SerializeField] private InfoBlock coinsPerSecond;

        private UsersPathElement cpsUsersPath;

        public void Init()
        {
            // One handler serves both the add and remove events and routes by currency. The
            // changed amount is ignored because the shown value is reread from player data.
            var refreshMoney =
                new Action<double, TypeMoney>((value, typeMoney) =>
                {
                    if (typeMoney == TypeMoney.Coin)
                        RefreshCoins();
                    else if (typeMoney == TypeMoney.Diamond)
                        RefreshDiamond();
                });
            PlayerData.DataResources.AddMoneyEvent += refreshMoney;
            PlayerData.DataResources.RemoveMoneyEvent += refreshMoney;

            PlayerData.DataResources.PlayerLevelUpEvent += RefreshPlayerLevel;
            PlayerData.DataResources.NumberOfDeliveriesChangedEvent += RefreshDeliveries;

            // The argument only satisfies the handler's signature; RefreshPlayerLevel does not
            // read it.
            RefreshPlayerLevel(new PlayerLevelUpData());
            RefreshDeliveries();
            // The zero amounts only trigger the coin and diamond refreshes.
            refreshMoney(0, TypeMoney.Coin);
            refreshMoney(0, TypeMoney.Diamond);
            RefreshCoinPerSecond();

            cpsUsersPath = coinsPerSecond.GetComponent<UsersPathElement>();
            cpsUsersPath.Show();

        }

        private void RefreshPlayerLevel(PlayerLevelUpData playerLevelUpData)
        {
            playerLevel.SetLevel(PlayerData.DataResources.GetPlayerLevel);
        }

        private void RefreshDeliveries()
        {
            int playerLevel = PlayerData.DataResources.GetPlayerLevel;
            ulong numberOfDeliveries = PlayerData.DataResources.GetNumberOfDeliveries;
            ulong targetDeliveriesForLevel = Balance.GetTargetDeliveriesForNextLevel(playerLevel);
            // The double cast avoids integer division of the two ulongs: 250 of 1000 deliveries
            // gives a fill of 0.25.
            float progressValue = (float)((double)numberOfDeliveries/targetDeliveriesForLevel);
            string progressValueText = $"{GameHelper.FormatBigNumeric(numberOfDeliveries, false)} / {GameHelper.FormatBigNumeric(targetDeliveriesForLevel, false)}";
            this.playerLevel.SetDeliveries(progressValue, progressValueText);
        }

        /// <summary>
        /// Once the first send to space is complete, unsubscribes and reveals the block with the
        /// new-item animation, so it plays once.
        /// </summary>
        private void CheckVisibleCoinsPerSecond()
        {
            if (!PlayerData.DataProgress.UsersPathData.IsFirstSendingToSpaceComplete)
            {
                return;
            }

            PlayerData.DataProgress.UsersPathData.UserPathStateChangedEvent -= CheckVisibleCoinsPerSecond;
            cpsUsersPath.ShowAsNew();
        }

        private void RefreshCoins()
        {
            coins.SetData(
                GameHelper.FormatBigNumeric(PlayerData.DataResources.Coins));
        }

        private void FixedUpdate()
        {
            RefreshCoinPerSecond();
        }

        private void RefreshCoinPerSecond()
        {
            var coinsPerSecondValue = PlayerData.DataResources.CoinsPerSecond;
            coinsPerSecond.SetData(GameHelper.FormatBigNumeric(coinsPerSecondValue));
        }

        private void RefreshDiamond()
        {
        }
    }
}
