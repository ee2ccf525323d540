/*
 * Scaling popup for a player level-up: SetLevel shows the level number and turns on the new tavern
 * place badge and the new space place badge as the level-up data says, the latter driven by
 * NewArmyPlaceAdded.
 */
using CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas.Other;
using UI.Popups.Core.AnimatedPopups;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Popups.GameScenePopups
{
    public class PlayerLevelUpPopup : ScaleGrowingPopup
    {
        [SerializeField] private Text levelText;
        [SerializeField] private GameObject newTavernPlace;
        [SerializeField] private GameObject newSpacePlace;

        public void SetLevel(int level, PlayerLevelUpData levelUpData)
        {
            levelText.text = level.ToString();
            newTavernPlace.SetActive(levelUpData.NewTavernPlaceAdded);
            newSpacePlace.SetActive(levelUpData.NewArmyPlaceAdded);
        }
    }
}
