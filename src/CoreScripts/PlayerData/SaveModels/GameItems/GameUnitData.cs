/*
 * Common base for saved units: a unique id, a busy state, and the unit type that each subclass
 * reports.
 */
using Game.Enums;

namespace CoreScripts.PlayerData.SaveModels.GameItems
{
    public abstract class GameUnitData
    {
        public uint UniqId;
        public TypeGameUnitStates BusyState;

        public abstract TypeGameUnit GetTypeGameUnit { get; }

        public uint GetUniqId => this.UniqId;
    }
}
