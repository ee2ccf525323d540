/*
 * Wires the game scene's gameplay once player data exists. It subscribes to timer status changes,
 * ensures a box timer exists, links progression events to popups, and starts a coroutine that adds
 * mails every second. The box timer restarts with a random 20 to 49 second period and, once a
 * progress flag is set, adds a tavern crate whose level follows the collection size. Whenever time
 * synchronization reports in, GiveRewardForAbsence credits coins for the time since the last saved
 * sync time.
 */
using Game.Enums;
using System;
using System.Collections;
using UI.Popups.Controllers;
using UnityEngine;
using Dordevel.Time_Management.Core;

namespace Game.Controllers
{
    public class GameController : MonoBehaviour
    {
        private GameScenePopupController gameScenePopupController;
        /// <summary>
        /// Created with the component, so it is available before Init runs.
        /// </summary>
        private Managers.AutoCollectMoneyManager moneyBox = new Managers.AutoCollectMoneyManager();

        public void Init(GameScenePopupController gameScenePopupController)
        {
            this.gameScenePopupController = gameScenePopupController;
            TimeController.Instance.TimerStatusChangedEvent += TimerHandler;

            // Created only when absent, so a timer restored from earlier state keeps its remaining
            // time; a new one starts with a 20 second period.
            if (TimeController.Instance.GetTimer(TypeTimer.BoxTimer) == null)
            {
                TimeController.Instance.CreateTimer<TimerObject>(TypeTimer.BoxTimer, 20.0f);
            }

            CoreScripts.PlayerData.PlayerData.DataProgress.CreatureCollection.NewHeroOpenedEvent += (id) =>
            {
                // Every hero id divisible by five moves the player to the next space location; for
                // example opening hero 10 advances, hero 11 does not.
                if ((id % 5) == 0)
                {
                    CoreScripts.PlayerData.PlayerData.DataSpace.GoToNextLocation();
                }
            };

            CoreScripts.PlayerData.PlayerData.DataResources.PlayerLevelUpEvent += gameScenePopupController.OpenPlayerLevelUpPopup;
            CoreScripts.PlayerData.PlayerData.DataProgress.CreatureCollection.NewHeroOpenedEvent += gameScenePopupController.OpenNewHeroPopup;
            CoreScripts.PlayerData.PlayerData.DataSpace.AddingShuttleFailed += gameScenePopupController.OpenNoSpacePopup;

            Tutorial.TutorialController.WillTutorialBeStarted();
            StartGame();
        }

        public void StartGame()
        {
            TimeController.AddHandlerOnSynchronizedTime(GiveRewardForAbsence);
            // Stopping all coroutines first keeps a single mail loop running if StartGame is
            // called again.
            StopAllCoroutines();
            StartCoroutine(AddingMailsToPlanets());
        }

        private void TimerHandler(TimerObject timer)
        {
            if (timer.IsDone && timer.TypeTimer == TypeTimer.BoxTimer)
            {
                // Random.Range with int arguments excludes the maximum, so the next period is 20
                // to 49 seconds. The restart happens before the flag check, so the timer keeps
                // cycling even while no crates are given.
                timer.Restart(TimeController.Instance.GetCurrentTime(), UnityEngine.Random.Range(20, 50));

                if (!CoreScripts.PlayerData.PlayerData.DataProgress.UsersPathData.DidPlayerGetTheShuttleOf3ThLevel)
                {
                    return;
                }

                int creaturesInCollection = CoreScripts.PlayerData.PlayerData.DataProgress.CreatureCollection.GetNumberOfCreaturesInCollection;
                // The crate level is the collection count minus 4, clamped at 0; for example 3
                // creatures give 0 and 9 creatures give 5.
                int pathLevel = creaturesInCollection - 4;
                pathLevel = Mathf.Max(0, pathLevel);
                CoreScripts.PlayerData.PlayerData.DataResources.AddNewCrateToTavern(pathLevel);
            }
        }

        public void GiveRewardForAbsence()
        {
            if (!Tutorial.TutorialController.AreTheAllTutorialScenariosPassed())
            {
                return;
            }

            double actualTime = TimeController.Instance.GetCurrentTime();
            double timeOfLastSave = CoreScripts.PlayerData.PlayerData.GetSyncTimeOfLastSave;
            double offlineTime = actualTime - timeOfLastSave;

            // When time is synchronized, the save time is moved to now before paying, so the same
            // interval is not paid twice. A non-positive previous time means there was no earlier
            // save, so no reward is paid.
            if (TimeSynchronizer.IsTimeSynchronized)
            {
                CoreScripts.PlayerData.PlayerData.GetSyncTimeOfLastSave = actualTime;
                if (timeOfLastSave <= 0)
                {
                    return;
                }
            }
            // Without synchronization, the clock is pinned to the last save time and no reward is
            // paid.
            if (!TimeSynchronizer.IsTimeSynchronized)
            {
                TimeController.Instance.HardSetSyncTime(timeOfLastSave);
                return;
            }

            // Gaps under one second either way are ignored. Because of Math.Abs, a negative gap
            // beyond one second still proceeds to the reward.
            if (Math.Abs(offlineTime) < 1)
            {
                return;
            }

            if (moneyBox.IsMoneyBoxAvailable)
            {
                double moneyReward = moneyBox.CountMoneyInMoneyBox(timeOfLastSave, offlineTime);
                CoreScripts.PlayerData.PlayerData.DataResources.AddMoney(moneyReward, TypeMoney.Coin, true);
                // The popup is shown only after more than a minute away; shorter rewards are
                // credited silently.
                if (Math.Abs(offlineTime) > 60)
                {
                    gameScenePopupController.OpenStartCollectPopup(moneyReward);
                }

                Debug.Log($"Reward is {GameHelper.FormatBigNumeric(moneyReward)}");
            }
        }

        private IEnumerator AddingMailsToPlanets()
        {
            // The wait object is reused on each pass, and the first mails arrive one second after
            // the loop starts.
            var sec = new WaitForSeconds(1.0f);

            while (true)
            {
                yield return sec;
                CoreScripts.PlayerData.PlayerData.DataResources.PlanetsDataWrapper.AddMailsFromCoinsPerSecond();
            }
        }
    }
}
