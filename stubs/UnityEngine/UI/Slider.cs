// Stand-in for UnityEngine.UI.Slider (Unity's engine is not available here): holds a value kept between minValue
// and maxValue (whole if wholeNumbers) and calls onValueChanged when it changes (SetValueWithoutNotify does not).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's Slider, it has no fill or handle to move and does not react to drags or arrow
    /// keys, so the value changes only through code; the clamping, the rounding and the callback on
    /// a change work as in Unity.
    /// </summary>
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
            public SliderEvent()
            {
            }
        }

        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private bool m_WholeNumbers;
        [SerializeField] protected float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        protected Slider()
        {
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        /// <summary>Changing a bound clamps the value again, which calls onValueChanged if it moves.</summary>
        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                if (m_MinValue == value) { return; }
                m_MinValue = value;
                Set(m_Value, true);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                if (m_MaxValue == value) { return; }
                m_MaxValue = value;
                Set(m_Value, true);
            }
        }

        public bool wholeNumbers
        {
            get { return m_WholeNumbers; }
            set
            {
                if (m_WholeNumbers == value) { return; }
                m_WholeNumbers = value;
                Set(m_Value, true);
            }
        }

        public virtual float value
        {
            get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value, true); }
        }

        public virtual void SetValueWithoutNotify(float _input)
        {
            Set(_input, false);
        }

        private float ClampValue(float _input)
        {
            float clamped = Mathf.Clamp(_input, m_MinValue, m_MaxValue);
            return m_WholeNumbers ? Mathf.Round(clamped) : clamped;
        }

        protected virtual void Set(float _input, bool _sendCallback)
        {
            float newValue = ClampValue(_input);
            if (m_Value == newValue) { return; }
            m_Value = newValue;
            if (_sendCallback)
            {
                m_OnValueChanged.Invoke(newValue);
            }
        }
    }
}
