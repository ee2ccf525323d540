/*
 * Flags telling whether a level-up added a tavern place or an army place.
 */
namespace CoreScripts.PlayerData.WrappersOfSaveModels.PlayerDatas.Other
{
    public class PlayerLevelUpData
    {
        public bool NewTavernPlaceAdded;
        public bool NewArmyPlaceAdded;
    }
}
