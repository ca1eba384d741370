// Stand-in for Unity's UI, event and event-system modules (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): plain components holding what the game sets; the host invokes
// buttons and delivers pointer events itself.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public bool raycastTarget { get; set; } = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    /// <summary>
    /// Unity's Button has an interactable flag and skips clicks while it is off. This one has no
    /// such state.
    /// </summary>
    public class Button : Behaviour
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unity's PointerEventData is built with an EventSystem in its only constructor. This one has
    /// no constructor arguments, so tests create it bare and set just the position and camera.
    /// </summary>
    public class PointerEventData
    {
        public Vector2 position { get; set; }

        public Camera pressEventCamera { get; set; }
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
