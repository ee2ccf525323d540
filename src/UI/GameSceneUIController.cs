/*
 * Initialises the game scene's UI manager and then its popup controller, and exposes both to
 * callers.
 */
using CoreScripts.PlayerData;
using UI.GameUI;
using UI.Popups.Controllers;
using UnityEngine;

namespace UI
{
    public class GameSceneUIController : MonoBehaviour
    {
        [SerializeField] GameSceneUIManager gameSceneUI;
        [SerializeField] GameScenePopupController gameScenePopupController;

        public void Init()
        {
            gameSceneUI.Init();
            gameScenePopupController.Init();
        }

        /// <summary>
        /// Plain accessors returning the inspector-assigned objects.
        /// </summary>
        public GameScenePopupController GetPopupController => gameScenePopupController;
        public GameSceneUIManager GetGameSceneUI => gameSceneUI;
    }
}
