// Stand-in for the Unity engine's UI components Text, Image and Button: they keep what the scripts set; a click works as on a phone.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        [field: SerializeField] public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        [field: SerializeField] public Sprite sprite { get; set; }

        [field: SerializeField] public Color color { get; set; } = Color.white;

        [field: SerializeField] public float fillAmount { get; set; } = 1f;
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        [field: SerializeField] public bool interactable { get; set; } = true;

        [field: SerializeField] public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

        // Does nothing unless the button is active, enabled and interactable and every CanvasGroup on it or above lets clicks through.
        public void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !interactable)
                return;
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.components.OfType<CanvasGroup>().Any(g => !g.interactable || !g.blocksRaycasts))
                    return;
            onClick.Invoke();
        }

        // Listeners are cloned with the button, bound to the clone's counterparts, like listeners set in a scene file.
        [Serializable]
        public class ButtonClickedEvent
        {
            [SerializeField] List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            public void Invoke()
            {
                foreach (var call in listeners.ToArray())
                    call();
            }
        }
    }
}
