// Stand-in for UnityEngine.UI.Button (Unity's engine is not available here): calls onClick when clicked with the
// left button or submitted, while active and interactable.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
            public ButtonClickedEvent()
            {
            }
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        protected Button()
        {
        }

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        private void Press()
        {
            if (!IsActive() || !IsInteractable()) { return; }
            m_OnClick.Invoke();
        }

        public virtual void OnPointerClick(PointerEventData _eventData)
        {
            if (_eventData.button != PointerEventData.InputButton.Left) { return; }
            Press();
        }

        public virtual void OnSubmit(BaseEventData _eventData)
        {
            Press();
        }
    }
}
