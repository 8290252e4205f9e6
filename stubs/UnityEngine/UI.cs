// Stand-in for UnityEngine.UI: plain holders for text, images and controls, with the events a
// scene wires. Nothing is drawn; the player prints them.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = string.Empty; }

    public class Image : MonoBehaviour { public Sprite sprite; }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>Setting value clamps it and fires onValueChanged when it changes.</summary>
    public class Slider : MonoBehaviour
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1;
        private float current;

        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ToggleGroup : MonoBehaviour { }

    /// <summary>In a group only one toggle is on: turning one on turns the others off.</summary>
    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        private bool on;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (value == on) return;
                on = value;
                if (on && group != null)
                    foreach (Toggle other in Engine.components.OfType<Toggle>().Where(t => t != this && t != null && t.group == group).ToList()) other.isOn = false;
                onValueChanged.Invoke(on);
            }
        }
    }

    /// <summary>Typed text shows in its text component; Select gives it the focus.</summary>
    public class InputField : MonoBehaviour
    {
        public Text textComponent;
        public bool isFocused { get; private set; }
        private string current = string.Empty;

        public string text
        {
            get { return current; }
            set
            {
                current = value;
                if (textComponent != null) textComponent.text = value;
            }
        }

        public void Select()
        {
            foreach (InputField other in Engine.components.OfType<InputField>().Where(f => f != null)) other.isFocused = false;
            isFocused = true;
        }
    }
}
