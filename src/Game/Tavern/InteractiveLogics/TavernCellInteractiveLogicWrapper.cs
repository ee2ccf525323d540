/*
 * Receives Unity pointer click and drag events for a tavern cell and forwards each to whichever
 * IInteractiveLogic is attached, ignoring events while none is set. The child collider found in
 * Init is resized from the cell layout.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Tavern.InteractiveLogics
{
    public class TavernCellInteractiveLogicWrapper : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        private BoxCollider2D boxCollider;
        private IInteractiveLogic interactiveLogic;
        
        /// <summary>
        /// Must run before SetNewSize, which writes to the collider found here.
        /// </summary>
        public void Init()
        {
            boxCollider = GetComponentInChildren<BoxCollider2D>();
        }
        
        public void SetNewSize(Vector2 newSize)
        {
            boxCollider.size = newSize;
        }

        public void SetNewInteractiveLogic(IInteractiveLogic interactiveLogic)
        {
            this.interactiveLogic = interactiveLogic;
        }
        
        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactiveLogic == null) return;
            interactiveLogic.OnClick(eventData);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (interactiveLogic == null) return;
            interactiveLogic.OnStartDrag(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (interactiveLogic == null) return;
            interactiveLogic.OnDragProcess(eventData);
            
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (interactiveLogic == null) return;
            interactiveLogic.OnEndDrag(eventData);
        }

        /// <summary>
        /// Stops the old logic before detaching it, so its subscriptions and references are
        /// released and later events fall through the null checks.
        /// </summary>
        public void StopLogic()
        {
            if (interactiveLogic != null)
                interactiveLogic.StopLogic();
            
            interactiveLogic = null; 
        }
    }
}
