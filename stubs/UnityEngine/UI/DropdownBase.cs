// Stand-in for the dropdowns of UnityEngine.UI and TextMesh Pro (not available here): holds its options and the chosen
// one (value, shown in the caption), calls onValueChanged when value changes (SetValueWithoutNotify does not), and
// shows its list of options from the template when clicked.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class DropdownBase<TText> : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler where TText : Component
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] private string m_Text;
            [SerializeField] private Sprite m_Image;

            public OptionData()
            {
            }

            public OptionData(string _text)
            {
                m_Text = _text;
            }

            public OptionData(Sprite _image)
            {
                m_Image = _image;
            }

            public OptionData(string _text, Sprite _image)
            {
                m_Text = _text;
                m_Image = _image;
            }

            public string text
            {
                get { return m_Text; }
                set { m_Text = value; }
            }

            public Sprite image
            {
                get { return m_Image; }
                set { m_Image = value; }
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
            public DropdownEvent()
            {
            }
        }

        [SerializeField] private RectTransform m_Template;
        [SerializeField] private TText m_CaptionText;
        [SerializeField] private Image m_CaptionImage;
        [SerializeField] private TText m_ItemText;
        [SerializeField] private Image m_ItemImage;
        [SerializeField] private int m_Value;
        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] private DropdownEvent m_OnValueChanged = new DropdownEvent();
        private GameObject shownList;

        protected DropdownBase()
        {
        }

        public RectTransform template
        {
            get { return m_Template; }
            set { m_Template = value; }
        }

        public TText captionText
        {
            get { return m_CaptionText; }
            set { m_CaptionText = value; RefreshShownValue(); }
        }

        public Image captionImage
        {
            get { return m_CaptionImage; }
            set { m_CaptionImage = value; RefreshShownValue(); }
        }

        public TText itemText
        {
            get { return m_ItemText; }
            set { m_ItemText = value; }
        }

        public Image itemImage
        {
            get { return m_ItemImage; }
            set { m_ItemImage = value; }
        }

        public List<OptionData> options
        {
            get { return m_Options; }
            set { m_Options = value; RefreshShownValue(); }
        }

        public DropdownEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        /// <summary>The index of the chosen option; setting another one (kept within the options) calls onValueChanged.</summary>
        public int value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        public void SetValueWithoutNotify(int _input)
        {
            Set(_input, false);
        }

        private void Set(int _value, bool _sendCallback)
        {
            if (_value == m_Value || m_Options.Count == 0) { return; }
            m_Value = Mathf.Clamp(_value, 0, m_Options.Count - 1);
            RefreshShownValue();
            if (_sendCallback)
            {
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            if (m_Template != null) { m_Template.gameObject.SetActive(false); }
        }

        protected override void Start()
        {
            base.Start();
            RefreshShownValue();
        }

        protected override void OnDisable()
        {
            DestroyList();
            base.OnDisable();
        }

        /// <summary>Shows the chosen option's text and image in the caption.</summary>
        public void RefreshShownValue()
        {
            OptionData data = m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value] : new OptionData();
            if (m_CaptionText != null)
            {
                SetText(m_CaptionText, data.text ?? "");
            }
            if (m_CaptionImage != null)
            {
                m_CaptionImage.sprite = data.image;
                m_CaptionImage.enabled = m_CaptionImage.sprite != null;
            }
        }

        public void AddOptions(List<OptionData> _options)
        {
            m_Options.AddRange(_options);
            RefreshShownValue();
        }

        public void AddOptions(List<string> _options)
        {
            foreach (string option in _options)
            {
                m_Options.Add(new OptionData(option));
            }
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        /// <summary>Shows the list of options built from the template; clicking an item chooses it and hides the list.</summary>
        public void Show()
        {
            if (!IsActive() || !IsInteractable() || shownList != null) { return; }
            shownList = DropdownList.Show(m_Template, m_Options.Count, m_Value, i => m_Options[i].text, FillItem, OnSelectItem);
        }

        private void FillItem(Transform _itemTemplate, Transform _item, int _index)
        {
            TText text = DropdownList.Counterpart(_itemTemplate, m_ItemText, _item);
            if (text != null) { SetText(text, m_Options[_index].text ?? ""); }
            Image image = DropdownList.Counterpart(_itemTemplate, m_ItemImage, _item);
            if (image != null)
            {
                image.sprite = m_Options[_index].image;
                image.enabled = image.sprite != null;
            }
        }

        private void OnSelectItem(int _index)
        {
            value = _index;
            Hide();
        }

        /// <summary>
        /// In this stub the list goes at once; Unity fades it out and destroys it after a short
        /// delay.
        /// </summary>
        public void Hide()
        {
            if (shownList == null) { return; }
            DestroyList();
            if (IsActive()) { Select(); }
        }

        private void DestroyList()
        {
            if (shownList != null)
            {
                shownList.SetActive(false);
                Destroy(shownList);
            }
            shownList = null;
        }

        /// <summary>A click shows the list; a click while it shows hides it (Unity's blocker behind the list does that).</summary>
        public virtual void OnPointerClick(PointerEventData _eventData)
        {
            if (_eventData.button != PointerEventData.InputButton.Left) { return; }
            if (shownList != null) { Hide(); }
            else { Show(); }
        }

        public virtual void OnSubmit(BaseEventData _eventData)
        {
            Show();
        }

        public virtual void OnCancel(BaseEventData _eventData)
        {
            Hide();
        }

        /// <summary>Writes a caption or item label, a Text or a TMP_Text.</summary>
        protected abstract void SetText(TText _label, string _text);
    }
}
