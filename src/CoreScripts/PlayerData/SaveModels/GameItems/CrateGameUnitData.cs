/*
 * Save model of a crate unit: its level, experience, spawn time and whether it has fallen into the
 * tavern. Its unit type is Box, and its id is its level.
 */
using Game.Enums;

namespace CoreScripts.PlayerData.SaveModels.GameItems
{
    public class CrateGameUnitData : GameUnitData
    {
        public int Level;
        public ulong Xp;
        /// <summary>
        /// Синхронизированное время появления ящика
        /// </summary>
        public double Time;
        /// <summary>
        /// Ящик уже упал в таверну
        /// </summary>
        public bool Fell;

        public CrateGameUnitData(int level, uint uniqId, ulong xp, double time)
        {
            this.Level = level;
            this.UniqId = uniqId;
            this.Xp = xp;
            this.Time = time;
        }

        public override TypeGameUnit GetTypeGameUnit => TypeGameUnit.Box;

        public int GetId => this.Level;
    }
}
