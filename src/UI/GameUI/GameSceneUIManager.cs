using CoreScripts.Keys;
using CoreScripts.PlayerData;
using CoreScripts.Tools;
using Game;
using Game.Enums;
using Game.Space;
using Tools.Localization;
using UI.Enums;
using UnityEngine;
using UnityEngine.UI;
using Utilities = Tools.Utilities;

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
