// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems): widgets keep their state and
// raise their events when the host presses, toggles, slides or types; an EventTrigger runs a scene's
// wiring for the pointer events the host sends. Nothing is drawn.
// Written from the game's calls; not Unity's code.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(Vector2 position) { this.position = position; }
    }

    public enum EventTriggerType { PointerDown, PointerUp }

    // A scene's wiring of pointer events to the game's methods: each entry runs when its event reaches the object.
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData data) { foreach (Entry e in triggers.ToArray()) if (e.eventID == id) e.callback.Invoke(data); }
        public virtual void OnPointerDown(PointerEventData data) => Execute(EventTriggerType.PointerDown, data);
        public virtual void OnPointerUp(PointerEventData data) => Execute(EventTriggerType.PointerUp, data);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>The host presses the button: nothing happens unless it can be pressed.</summary>
        public void Press() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        float v;
        public float value
        {
            get => v;
            set { float n = Mathf.Clamp(value, minValue, maxValue); if (n == v) return; v = n; onValueChanged.Invoke(n); }
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string t = "";
        public string text
        {
            get => t;
            set { if (t == value) return; t = value ?? ""; onValueChanged.Invoke(t); }
        }
        /// <summary>The host types into the field and leaves it.</summary>
        public void Type(string s) { text = s; onEndEdit.Invoke(t); }
    }
}
