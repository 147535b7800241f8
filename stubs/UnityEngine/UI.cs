// Stand-in for the Unity engine: the UI components, click events and event system that the game's
// scripts and the example call, with only the members they use.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in calls.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        public string text;
        public Color color;
    }

    public class Image : MonoBehaviour
    {
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        /// <summary>
        /// A click by the player: it does nothing while the button is not interactable or not
        /// active in the hierarchy.
        /// </summary>
        public void Click()
        {
            if (interactable && gameObject.activeInHierarchy)
            {
                onClick.Invoke();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.UI;

    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>
        /// True when the touch with this finger id lies inside the rect of a button that is active
        /// in the hierarchy.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            Touch[] touches = System.Array.FindAll(Input.touches, touch => touch.fingerId == pointerId);
            if (touches.Length == 0)
            {
                return false;
            }
            Vector2 point = touches[0].position;
            foreach (var gameObject in Engine.objects)
            {
                if (gameObject.activeInHierarchy && gameObject.GetComponent<Button>() != null && gameObject.transform is RectTransform rectTransform)
                {
                    Rect rect = rectTransform.rect;
                    Vector3 position = rectTransform.position;
                    if (new Rect(position.x + rect.x, position.y + rect.y, rect.width, rect.height).Contains(point))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
