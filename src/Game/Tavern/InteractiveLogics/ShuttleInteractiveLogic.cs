/*
 * Handles tavern input for a cell holding a shuttle. A click goes to the controller's callback. A
 * drag marks the cell's shuttle busy and moves a pooled copy with the pointer. On release the copy
 * is hidden and cleared, the original is restored, and the drop point is passed to the controller
 * in world space. StopLogic drops all references.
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
	public class ShuttleInteractiveLogic : IInteractiveLogic
	{
        private TavernCell actualCell;

        private UnitShuttle shuttle;
        private UnitShuttle draggableShuttle;
        
        private Action<TavernCell> onClickCallBack;
        private Action<TavernCell, Vector2> onEndDragCallback;

        private Func<TypeGameUnit, Transform, Unit> getUnitFromPool;

        public ShuttleInteractiveLogic(TavernCell tavernCell, [NotNull] Func<TypeGameUnit, Transform, Unit> getUnitFromPool,[NotNull] Action<TavernCell> onClickCallBack,[NotNull] Action<TavernCell, Vector2> onEndDragCallback)
        {
            actualCell = tavernCell;
            this.getUnitFromPool = getUnitFromPool;
            this.onClickCallBack = onClickCallBack;
            this.onEndDragCallback = onEndDragCallback;

            shuttle = actualCell.GetActualUnit as UnitShuttle;
            shuttle.SetTavernState();
        }

        public void OnClick(PointerEventData data)
        {
            onClickCallBack(actualCell);
        }
        
        public void OnStartDrag(PointerEventData data)
        {
            shuttle.SetLikeBusy();
            // The copy comes from the same pool with no parent and gets the same unit data, scaled
            // to 1.5 times the original's world scale so it stands out while dragged.
            draggableShuttle = getUnitFromPool(shuttle.GetTypeGameUnit, null) as UnitShuttle;
            draggableShuttle.Init(shuttle.GetGameUnitData);
            draggableShuttle.transform.localScale = shuttle.transform.lossyScale * 1.5f;
            StepOfDrag(data);
        }
        
        public void OnDragProcess(PointerEventData data)
        {
            StepOfDrag(data);
        }
        
        public void OnEndDrag(PointerEventData data)
        {
            // Without an active copy there is nothing to undo or report, so the callback is
            // skipped.
            if (draggableShuttle == null) return;
            
            draggableShuttle.gameObject.SetActive(false);
            shuttle.SetTavernState();
            draggableShuttle.ClearUnit();
            draggableShuttle = null;
            onEndDragCallback(actualCell, Camera.main.ScreenToWorldPoint(new Vector3(data.position.x, data.position.y, 1)));
        }
        
        void StepOfDrag(PointerEventData data)
        {
            if (draggableShuttle == null) return;
            // The screen point is projected one unit in front of the camera, then shifted 0.2
            // units down so the shuttle sits below the pointer.
            draggableShuttle.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(data.position.x, data.position.y, 1)) + (Vector3.down * 0.2f);
        }

        public void StopLogic()
        {
            actualCell = null;
            
            shuttle = null;
            draggableShuttle = null;

            onClickCallBack = null;
            onEndDragCallback = null;
            getUnitFromPool = null;
        }
	}
}
