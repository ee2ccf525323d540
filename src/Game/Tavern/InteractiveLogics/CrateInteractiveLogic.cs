/*
 * Handles tavern input for a cell holding a crate. Construction puts the crate into its tavern
 * look, a click hands the cell to the controller's callback, and drag events are ignored.
 * StopLogic drops every reference, so the retired logic holds nothing.
 */
using System;
using CoreScripts.PlayerData;
using CoreScripts.PlayerData.SaveModels.GameItems;
using Game.Enums;
using Game.Units;
using UnityEngine;
using UnityEngine.EventSystems;
using JetBrains.Annotations;

namespace Game.Tavern.InteractiveLogics
{
	public class CrateInteractiveLogic : IInteractiveLogic
	{
        private TavernCell actualCell;

        private ShuttleCrate crate;
        
        private Action<TavernCell> onClickCallBack;
        private Action<TavernCell, Vector2> onEndDragCallback;

        private Func<TypeGameUnit, Transform, Unit> getUnitFromPool;

        public CrateInteractiveLogic(TavernCell tavernCell, [NotNull] Func<TypeGameUnit, Transform, Unit> getUnitFromPool,[NotNull] Action<TavernCell> onClickCallBack)
        {
            this.actualCell = tavernCell;
            this.getUnitFromPool = getUnitFromPool;
            this.onClickCallBack = onClickCallBack;
            
            // The cell must already be filled with a ShuttleCrate before this logic is built; the
            // as-cast gives null for any other unit, and SetTavernState would then throw.
            crate = actualCell.GetActualUnit as ShuttleCrate;
            crate.SetTavernState();
        }

        public void OnClick(PointerEventData data)
        {
            onClickCallBack(actualCell);
        }

        public void OnDragProcess(PointerEventData data)
        {
            
        }

        public void OnEndDrag(PointerEventData data)
        {
            
        }

        public void StopLogic()
        {
            actualCell = null;
            crate = null;
            
            onClickCallBack = null;
            onEndDragCallback = null;
            getUnitFromPool = null;
            
        }

        public void OnStartDrag(PointerEventData data)
        {
            
        }
	}
}
