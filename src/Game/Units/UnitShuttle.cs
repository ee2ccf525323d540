/*
 * Shows a shuttle in a tavern cell: Init takes the data as ShuttleGameUnitData and picks the
 * sprite by its id from the unit database. The skin's color reflects BusyState, and ClearUnit
 * drops the data and resets the skin before the unit goes back to the pool.
 */
using CoreScripts.PlayerData.SaveModels.GameItems;
using DG.Tweening;
using Game.Enums;
using UnityEngine;

namespace Game.Units
{
    public class UnitShuttle : Unit
    {
        [SerializeField]
        protected SpriteRenderer skin;
        [SerializeField]
        private DataBaseOfUnits shuttleDB;
        [SerializeField]
        private Color busyColor = new Color(1f, 1f, 1f, 0.5f);

        public ShuttleGameUnitData ShuttleData;

        public override TypeGameUnit GetTypeGameUnit => TypeGameUnit.Shuttle;

        public override GameUnitData GetGameUnitData => ShuttleData;

        public TypeGameUnitStates GetBusyState => ShuttleData.BusyState;

        public override void Init(GameUnitData data)
        {
            ShuttleData = data as ShuttleGameUnitData;
            skin.sprite = shuttleDB.GetUnit(ShuttleData.GetId);
        }

        /// <summary>
        /// Показать состояние корабля: свободный - яркий, в космосе - полупрозрачный
        /// </summary>
        public void SetTavernState()
        {
            // Any state other than Free gets busyColor, which by default is white at half alpha.
            skin.color = GetBusyState == TypeGameUnitStates.Free ? Color.white : busyColor;
        }

        /// <summary>
        /// Показать корабль занятым, пока его тащат
        /// </summary>
        public void SetLikeBusy()
        {
            skin.color = busyColor;
        }

        public override void ClearUnit()
        {
            ShuttleData = null;
            // Stops tweens still moving the skin, so none of them pushes it off zero after the
            // reset.
            skin.transform.DOKill();
            skin.transform.localPosition = Vector3.zero;
        }
    }
}
