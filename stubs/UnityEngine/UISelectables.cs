// Stand-in for Unity's UnityEngine.UI controls (Selectable, Button, Toggle, Slider, Dropdown): values and events, no drawing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        /// <summary>
        /// Nothing clicks here; Unity invokes onClick on pointer click or submit.
        /// </summary>
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool _isOn;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        // Setting isOn fires onValueChanged when the value changes.
        public bool isOn
        {
            get => _isOn;
            set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float _max = 1f, _value;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        // value is kept within 0..maxValue; a change fires onValueChanged.
        public float value { get => _value; set => Set(value, true); }
        public float maxValue { get => _max; set { _max = value; Set(_value, true); } }

        void Set(float input, bool notify)
        {
            // Clamped between 0 and maxValue; Unity clamps to minValue..maxValue and may round
            // (wholeNumbers), both absent here.
            float v = Mathf.Clamp(input, Math.Min(0f, _max), Math.Max(0f, _max));
            if (v == _value) return;
            _value = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }

    public class Dropdown : Selectable
    {
    }
}
