// Engine stand-in: UI components, UnityEvent and the pointer handler interfaces.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> m_calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => m_calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in m_calls.ToArray())
            {
                call();
            }
        }

        // A copy for Instantiate: listeners on copied objects call the copies.
        internal UnityEvent Clone(Dictionary<object, object> map)
        {
            var e = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (UnityAction call in m_calls)
            {
                e.m_calls.Add(call.Target != null && map.TryGetValue(call.Target, out object target)
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method) : call);
            }
            return e;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        /// <summary>
        /// The image property looks up an Image on the same object on each read and has no setter.
        /// In Unity, image is the button's target graphic and can be set.
        /// </summary>
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Shadow : MonoBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
    }

    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    /// <summary>
    /// PointerEventData carries no data here. Unity's version holds the pointer's position, button
    /// and press details.
    /// </summary>
    public class PointerEventData
    {
    }
}
