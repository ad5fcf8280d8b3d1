// Stand-in for the engine's UI and event modules (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events): widgets hold their state; nothing is drawn and the host delivers the input.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToList()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class ScrollRect : Behaviour { }

    /// <summary>Turning a toggle on turns the others in its group off, then reports its own change.</summary>
    public class Toggle : Behaviour
    {
        bool on;
        public ToggleGroup group;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => on;
            set
            {
                // Here a toggle may be turned off even when it is the only one on in its group;
                // Unity's ToggleGroup refuses that unless allowSwitchOff is set.
                if (on == value) return;
                on = value;
                if (on && group != null)
                {
                    foreach (Toggle other in Engine.FindAll<Toggle>().Where(t => t != this && t.group == group && t.on)) other.isOn = false;
                }
                onValueChanged.Invoke(on);
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
        public IEnumerable<Toggle> ActiveToggles() => Engine.FindAll<Toggle>().Where(t => t.group == this && t.isOn).ToList();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
