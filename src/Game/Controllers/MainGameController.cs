/*
 * Serves as the scene entry point. It waits for player data to finish initialising and then
 * initialises the scene controllers in a fixed order. It also saves data when the app loses focus,
 * and cancels or schedules a local notification on resume or pause.
 */
using CoreScripts.PlayerData;
using CoreScripts.PlayerData.SaveModels.GameItems;
using Tools;
using Tutorial;
using UnityEngine;
using Dordevel.Time_Management.Core;

namespace Game.Controllers
{
    public class MainGameController : MonoBehaviour
    {
        [SerializeField]
        private Texture2D notificationIcoTexture2D;
        [SerializeField]
        private PoolOfUnits poolOfUnits;
        [SerializeField]
        private MergeController mergeController;
        [SerializeField]
        private Tavern.TavernController tavernController;
        [SerializeField]
        private UI.GameSceneUIController gameSceneUIController;
        [SerializeField]
        private GameController gameController;
        [SerializeField]
        private TutorialController tutorialController;
        [SerializeField]
        private Space.SpaceController spaceController;
        [SerializeField]
        private TestOnMobileController testOnMobileController;

        private void Start()
        {
            if (notificationIcoTexture2D == null)
            {
                Debug.LogError("notificationIcoTexture2D is missing");
            }

            // Nothing is initialised until PlayerDataInitedEvent fires after this subscription.
            PlayerData.PlayerDataInitedEvent += Init;
        }

        private void Init()
        {
            // The tutorial is initialised before GameController.Init, which queries
            // TutorialController. The UI must be ready before its popup controller is handed on.
            tutorialController.Init();
            gameSceneUIController.Init();
            gameController.Init(gameSceneUIController.GetPopupController);

            GameObject counterObj = new GameObject("CounterOfSeconds");
            counterObj.AddComponent<CounterOfSecond>().Init();

            // The pool and the space controller are initialised before tavernController.Init,
            // which receives poolOfUnits.GetUnit and the space controller. The refresh handler is
            // subscribed before the tavern itself is initialised.
            poolOfUnits.Init();
            mergeController.Init();
            spaceController.Init(tavernController.GetTavernCellByUnit);

            PlayerData.DataResources.TavernRefreshedEvent += tavernController.Refresh;
            tavernController.Init(poolOfUnits.GetUnit, spaceController, mergeController.TryMerge);

            AnaliticsScripts.Analitics.SessionStart();
            PlayerData.DataStatistic.NewSession();
            testOnMobileController.Init();
        }

        public void OnApplicationFocus(bool focus)
        {
            // Losing focus saves player data; regaining focus does nothing.
            if (!focus)
            {
                PlayerData.Save();
                return;
            }
        }

        private void OnApplicationPause(bool pause)
        {
            // Four hours expressed in seconds, 14400.
            int time = 4 * 60 * 60;

            if (!pause)
            {
                try
                {
                    // On resume, pending notifications are cancelled, and any exception from the
                    // notification call is swallowed so resuming continues.
                    LocalNotification.CancelAllNotifications();
                }
                catch { }

                return;
            }

            try
            {
                // No notification is scheduled while any tutorial scenario is unfinished.
                if (!TutorialController.AreTheAllTutorialScenariosPassed())
                {
                    return;
                }

                // Cancelling first leaves only the one notification with id 0 pending.
                LocalNotification.CancelAllNotifications();
                LocalNotification.SendNotification(0, time, "Your 💰 is full!", "Your piggy bank is full! 💰\nGo back to the game to get your coins!", 
                    LocalNotification.AndroidSmallIcon.Chest, notificationIcoTexture2D, "Moneybox", true, false);
            }
            catch { }
        }
    }
}
