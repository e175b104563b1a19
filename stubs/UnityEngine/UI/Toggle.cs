// Stand-in for UnityEngine.UI.Toggle (Unity's engine is not available here): holds isOn, flips it when clicked,
// and calls onValueChanged when it changes (SetIsOnWithoutNotify does not); within a ToggleGroup one stays on.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps isOn under the ToggleGroup rules and flips it on a left click or a submit while active
    /// and interactable. Unlike Unity's Toggle, it has no checkmark graphic or transition, so a
    /// change shows nothing and only updates the state, the group and the listeners.
    /// </summary>
    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
            public ToggleEvent()
            {
            }
        }

        [SerializeField] private bool m_IsOn;
        [SerializeField] private ToggleGroup m_Group;
        [SerializeField] private ToggleEvent m_OnValueChanged = new ToggleEvent();

        protected Toggle()
        {
        }

        public ToggleEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                SetToggleGroup(value, true);
            }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        public void SetIsOnWithoutNotify(bool _value)
        {
            Set(_value, false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetToggleGroup(m_Group, false);
        }

        protected override void OnDisable()
        {
            if (m_Group != null) { m_Group.UnregisterToggle(this); }
            base.OnDisable();
        }

        private void SetToggleGroup(ToggleGroup _newGroup, bool _setMemberValue)
        {
            if (m_Group != null) { m_Group.UnregisterToggle(this); }
            if (_setMemberValue) { m_Group = _newGroup; }
            if (_newGroup != null && IsActive()) { _newGroup.RegisterToggle(this); }
            if (_newGroup != null && m_IsOn && IsActive()) { _newGroup.NotifyToggleOn(this); }
        }

        private void Set(bool _value, bool _sendCallback)
        {
            if (m_IsOn == _value) { return; }
            m_IsOn = _value;
            if (m_Group != null && m_Group.isActiveAndEnabled && IsActive())
            {
                if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this, _sendCallback);
                }
            }
            if (_sendCallback)
            {
                m_OnValueChanged.Invoke(m_IsOn);
            }
        }

        private void InternalToggle()
        {
            if (!IsActive() || !IsInteractable()) { return; }
            isOn = !isOn;
        }

        public virtual void OnPointerClick(PointerEventData _eventData)
        {
            if (_eventData.button != PointerEventData.InputButton.Left) { return; }
            InternalToggle();
        }

        public virtual void OnSubmit(BaseEventData _eventData)
        {
            InternalToggle();
        }
    }
}
