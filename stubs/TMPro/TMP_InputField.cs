// Stand-in for TMPro.TMP_InputField (TextMesh Pro is not available here): holds the text typed, shows it in its
// text component (the placeholder while empty), and calls onValueChanged, onSubmit, onEndEdit, onSelect and
// onDeselect as Unity does; PointerInput.Type types into it.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
            public OnChangeEvent()
            {
            }
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
            public SubmitEvent()
            {
            }
        }

        [Serializable]
        public class SelectionEvent : UnityEvent<string>
        {
            public SelectionEvent()
            {
            }
        }

        [SerializeField] protected TMP_Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] protected string m_Text = "";
        [SerializeField] private bool m_ReadOnly;
        [SerializeField] private bool m_OnFocusSelectAll = true;
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] private SubmitEvent m_OnSubmit = new SubmitEvent();
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] private SelectionEvent m_OnSelect = new SelectionEvent();
        [SerializeField] private SelectionEvent m_OnDeselect = new SelectionEvent();
        private bool allowInput;

        protected TMP_InputField()
        {
        }

        public TMP_Text textComponent
        {
            get { return m_TextComponent; }
            set { m_TextComponent = value; UpdateLabel(); }
        }

        public Graphic placeholder
        {
            get { return m_Placeholder; }
            set { m_Placeholder = value; UpdateLabel(); }
        }

        public bool readOnly
        {
            get { return m_ReadOnly; }
            set { m_ReadOnly = value; }
        }

        /// <summary>Whether gaining focus selects the whole text, so typing replaces it.</summary>
        public bool onFocusSelectAll
        {
            get { return m_OnFocusSelectAll; }
            set { m_OnFocusSelectAll = value; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public SubmitEvent onSubmit
        {
            get { return m_OnSubmit; }
            set { m_OnSubmit = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public SelectionEvent onSelect
        {
            get { return m_OnSelect; }
            set { m_OnSelect = value; }
        }

        public SelectionEvent onDeselect
        {
            get { return m_OnDeselect; }
            set { m_OnDeselect = value; }
        }

        /// <summary>True while the field takes typed input (after ActivateInputField or a click).</summary>
        public bool isFocused
        {
            get { return allowInput; }
        }

        /// <summary>The text; setting a different one calls onValueChanged.</summary>
        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        protected virtual void SetText(string _value, bool _sendCallback)
        {
            string newText = _value ?? "";
            if (newText == m_Text) { return; }
            m_Text = newText;
            UpdateLabel();
            if (_sendCallback)
            {
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateLabel();
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }

        private void UpdateLabel()
        {
            if (m_TextComponent != null) { m_TextComponent.text = m_Text; }
            if (m_Placeholder != null) { m_Placeholder.enabled = string.IsNullOrEmpty(m_Text); }
        }

        /// <summary>Gives the field the focus, so it takes typed input.</summary>
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable()) { return; }
            allowInput = true;
        }

        /// <summary>Takes the focus away, which ends the edit (onEndEdit).</summary>
        public void DeactivateInputField(bool _clearSelection = false)
        {
            if (!allowInput) { return; }
            allowInput = false;
            m_OnEndEdit.Invoke(m_Text);
        }

        /// <summary>
        /// Types the text as keys would, then Enter: the first key replaces the whole text when focusing selects it
        /// all (onValueChanged after each key), then onSubmit and onEndEdit. Returns false when the field takes no input.
        /// </summary>
        internal bool TypeText(string _typed)
        {
            if (!IsActive() || !IsInteractable() || m_ReadOnly) { return false; }
            if (!allowInput) { ActivateInputField(); }
            string current = m_OnFocusSelectAll ? "" : m_Text;
            if (string.IsNullOrEmpty(_typed))
            {
                SetText(current, true);
            }
            foreach (char key in _typed ?? "")
            {
                current += key;
                SetText(current, true);
            }
            m_OnSubmit.Invoke(m_Text);
            DeactivateInputField();
            return true;
        }

        public override void OnSelect(BaseEventData _eventData)
        {
            base.OnSelect(_eventData);
            m_OnSelect.Invoke(m_Text);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData _eventData)
        {
            DeactivateInputField();
            base.OnDeselect(_eventData);
            m_OnDeselect.Invoke(m_Text);
        }

        public virtual void OnPointerClick(PointerEventData _eventData)
        {
            if (_eventData.button != PointerEventData.InputButton.Left) { return; }
            ActivateInputField();
        }

        public virtual void OnSubmit(BaseEventData _eventData)
        {
            if (!IsActive() || !IsInteractable()) { return; }
            if (!isFocused) { ActivateInputField(); }
        }
    }
}
