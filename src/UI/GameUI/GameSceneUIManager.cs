/*
 * Initialises the main game buttons and then the player info bar, in that order, when the scene UI
 * starts.
 */
using CoreScripts.PlayerData;
using Game;
using Game.Enums;
using Game.Space;
using UnityEngine;
using UnityEngine.UI;

namespace UI.GameUI
{
    public class GameSceneUIManager : MonoBehaviour
    {
        [SerializeField] PlayerInfoBar playerInfoBar;
        [SerializeField] MainGameButtons mainGameButtons;

        public void Init()
        {
            mainGameButtons.Init();
            playerInfoBar.Init();
        }
    }
}
