using CoreScripts.PlayerData.SaveModels.GameItems;
using Game.Enums;
using UnityEngine;

namespace Game.Units
{
    /// <summary>
    /// Юнит в ячейке таверны (берется из пула)
    /// </summary>
    public abstract class Unit : MonoBehaviour
    {
        public abstract TypeGameUnit GetTypeGameUnit { get; }

        public abstract GameUnitData GetGameUnitData { get; }

        public abstract void Init(GameUnitData data);

        /// <summary>
        /// Отвязать юнит от данных перед возвратом в пул
        /// </summary>
        public abstract void ClearUnit();
    }
}
