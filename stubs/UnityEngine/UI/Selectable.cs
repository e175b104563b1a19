// Stand-in for UnityEngine.UI.Selectable (Unity's engine is not available here): the base of the controls, with
// interactable, the colors of its states, and selection in the event system when pressed.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Defines the colors for a control's states and a base control that takes the event system's
    /// selection on a left press while interactable. Unlike Unity's Selectable, the colors are only
    /// stored and never tint a graphic, and pointer up, enter, exit, select and deselect do
    /// nothing. IsInteractable also ignores any CanvasGroup above the object, so a control inside a
    /// non-interactable group still answers.
    /// </summary>
    [Serializable]
    public struct ColorBlock : IEquatable<ColorBlock>
    {
        [SerializeField] private Color m_NormalColor;
        [SerializeField] private Color m_HighlightedColor;
        [SerializeField] private Color m_PressedColor;
        [SerializeField] private Color m_SelectedColor;
        [SerializeField] private Color m_DisabledColor;
        [SerializeField] private float m_ColorMultiplier;
        [SerializeField] private float m_FadeDuration;

        public Color normalColor
        {
            get { return m_NormalColor; }
            set { m_NormalColor = value; }
        }

        public Color highlightedColor
        {
            get { return m_HighlightedColor; }
            set { m_HighlightedColor = value; }
        }

        public Color pressedColor
        {
            get { return m_PressedColor; }
            set { m_PressedColor = value; }
        }

        public Color selectedColor
        {
            get { return m_SelectedColor; }
            set { m_SelectedColor = value; }
        }

        public Color disabledColor
        {
            get { return m_DisabledColor; }
            set { m_DisabledColor = value; }
        }

        public float colorMultiplier
        {
            get { return m_ColorMultiplier; }
            set { m_ColorMultiplier = value; }
        }

        public float fadeDuration
        {
            get { return m_FadeDuration; }
            set { m_FadeDuration = value; }
        }

        /// <summary>White when normal, lighter greys when highlighted, pressed or selected, half-transparent when disabled.</summary>
        public static ColorBlock defaultColorBlock
        {
            get
            {
                ColorBlock block = new ColorBlock();
                block.m_NormalColor = new Color(1f, 1f, 1f, 1f);
                block.m_HighlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f);
                block.m_PressedColor = new Color(0.78f, 0.78f, 0.78f, 1f);
                block.m_SelectedColor = new Color(0.96f, 0.96f, 0.96f, 1f);
                block.m_DisabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f);
                block.m_ColorMultiplier = 1f;
                block.m_FadeDuration = 0.1f;
                return block;
            }
        }

        public bool Equals(ColorBlock _other)
        {
            return normalColor == _other.normalColor && highlightedColor == _other.highlightedColor && pressedColor == _other.pressedColor
                && selectedColor == _other.selectedColor && disabledColor == _other.disabledColor
                && colorMultiplier == _other.colorMultiplier && fadeDuration == _other.fadeDuration;
        }

        public override bool Equals(object _other)
        {
            return _other is ColorBlock other && Equals(other);
        }

        public override int GetHashCode()
        {
            return normalColor.GetHashCode() ^ selectedColor.GetHashCode();
        }

        public static bool operator ==(ColorBlock _a, ColorBlock _b)
        {
            return _a.Equals(_b);
        }

        public static bool operator !=(ColorBlock _a, ColorBlock _b)
        {
            return !_a.Equals(_b);
        }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler,
        ISelectHandler, IDeselectHandler
    {
        [SerializeField] private ColorBlock m_Colors = ColorBlock.defaultColorBlock;
        [SerializeField] private bool m_Interactable = true;

        protected Selectable()
        {
        }

        public ColorBlock colors
        {
            get { return m_Colors; }
            set { m_Colors = value; }
        }

        /// <summary>Whether the control answers clicks; turning it off drops the event system's selection of it.</summary>
        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) { return; }
                m_Interactable = value;
                if (!m_Interactable && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
                {
                    EventSystem.current.SetSelectedGameObject(null);
                }
            }
        }

        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }

        /// <summary>Makes this the event system's selected object.</summary>
        public virtual void Select()
        {
            EventSystem system = EventSystem.current;
            if (system == null || system.alreadySelecting) { return; }
            system.SetSelectedGameObject(gameObject);
        }

        public virtual void OnPointerDown(PointerEventData _eventData)
        {
            if (_eventData.button != PointerEventData.InputButton.Left) { return; }
            if (IsInteractable() && EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject, _eventData);
            }
        }

        public virtual void OnPointerUp(PointerEventData _eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData _eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData _eventData)
        {
        }

        public virtual void OnSelect(BaseEventData _eventData)
        {
        }

        public virtual void OnDeselect(BaseEventData _eventData)
        {
        }
    }
}
