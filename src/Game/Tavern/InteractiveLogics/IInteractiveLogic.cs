using UnityEngine.EventSystems;

namespace Game.Tavern.InteractiveLogics
{
    /// <summary>
    /// Что делает ячейка таверны при нажатии и перетаскивании
    /// </summary>
    public interface IInteractiveLogic
    {
        void OnClick(PointerEventData data);
        void OnStartDrag(PointerEventData data);
        void OnDragProcess(PointerEventData data);
        void OnEndDrag(PointerEventData data);
        void StopLogic();
    }
}
