// Stand-in for Unity UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems) and TextMeshPro:
// graphics keep their colour, a button raises onClick when clicked. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class EventSystem : MonoBehaviour { }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        Color graphicColor = Color.white;

        public Color color { get => graphicColor; set { CheckAlive(); graphicColor = value; } }
    }

    public class Image : Graphic { }

    public class Slider : MonoBehaviour
    {
        float sliderValue;

        public float value { get => sliderValue; set { CheckAlive(); sliderValue = value; } }
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public UnityEvent onClick { get; } = new UnityEvent();

        /// <summary>
        /// This invokes even when the button is disabled or not interactable, unlike Unity's
        /// Button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic { }
}
