/*
 * Saved state of one tavern slot: its state, a glow flag and the unit it holds.
 */
using CoreScripts.PlayerData.SaveModels.GameItems;
using Game.Enums;

namespace CoreScripts.PlayerData.SaveModels.PlayerDatas.Other
{
    public class TavernPlace
    {
        public TypeStateOfTavernPlace State;
        public bool IsGlowed;
        public GameUnitData UnitData;
    }
}
