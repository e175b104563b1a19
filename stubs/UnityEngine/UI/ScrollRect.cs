// Stand-in for UnityEngine.UI.ScrollRect (Unity's engine is not available here): holds the scroll position
// (normalized, 0..1, 1 being the top) and moves it on drag and scroll by how far the content overflows the view.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Holds a scroll position that drags and wheel scrolls move, scaled by how far the content
    /// overflows the viewport (or this object's own rect when no viewport is set), and reports each
    /// change through onValueChanged. Unlike Unity's ScrollRect, nothing here ever moves the
    /// content RectTransform, and there is no inertia, elasticity or scrollbar: the position is
    /// only a stored value, so setting normalizedPosition does not shift the content, and moving
    /// the content from other code does not change the position.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
            public ScrollRectEvent()
            {
            }
        }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        [SerializeField] private float m_ScrollSensitivity = 1f;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        private Vector2 position = new Vector2(0f, 1f);
        private bool dragging;

        protected ScrollRect()
        {
        }

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            set { m_Viewport = value; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public float scrollSensitivity
        {
            get { return m_ScrollSensitivity; }
            set { m_ScrollSensitivity = value; }
        }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        /// <summary>The scroll position, each axis clamped to 0..1; a change calls onValueChanged.</summary>
        public Vector2 normalizedPosition
        {
            get { return position; }
            set { SetPosition(value); }
        }

        public float horizontalNormalizedPosition
        {
            get { return position.x; }
            set { SetPosition(new Vector2(value, position.y)); }
        }

        public float verticalNormalizedPosition
        {
            get { return position.y; }
            set { SetPosition(new Vector2(position.x, value)); }
        }

        private void SetPosition(Vector2 _value)
        {
            Vector2 clamped = new Vector2(Mathf.Clamp01(_value.x), Mathf.Clamp01(_value.y));
            if (clamped == position) { return; }
            position = clamped;
            m_OnValueChanged.Invoke(position);
        }

        /// <summary>How much of the content does not fit the view, on each axis (0 when it fits).</summary>
        private Vector2 GetHiddenSize()
        {
            if (m_Content == null) { return Vector2.zero; }
            RectTransform view = m_Viewport != null ? m_Viewport : transform as RectTransform;
            Vector2 viewSize = view != null ? view.rect.size : Vector2.zero;
            Vector2 contentSize = m_Content.rect.size;
            return new Vector2(Mathf.Max(0f, contentSize.x - viewSize.x), Mathf.Max(0f, contentSize.y - viewSize.y));
        }

        /// <summary>Moves the view as if the content moved by this much (up and right positive).</summary>
        private void MoveContent(Vector2 _contentDelta)
        {
            Vector2 hidden = GetHiddenSize();
            Vector2 next = position;
            if (m_Horizontal && hidden.x > 0f) { next.x -= _contentDelta.x / hidden.x; }
            if (m_Vertical && hidden.y > 0f) { next.y -= _contentDelta.y / hidden.y; }
            SetPosition(next);
        }

        public virtual void OnInitializePotentialDrag(PointerEventData _eventData)
        {
        }

        public virtual void OnBeginDrag(PointerEventData _eventData)
        {
            if (_eventData.button != PointerEventData.InputButton.Left || !IsActive()) { return; }
            dragging = true;
        }

        public virtual void OnDrag(PointerEventData _eventData)
        {
            if (!dragging || _eventData.button != PointerEventData.InputButton.Left || !IsActive()) { return; }
            MoveContent(_eventData.delta);
        }

        public virtual void OnEndDrag(PointerEventData _eventData)
        {
            if (_eventData.button != PointerEventData.InputButton.Left) { return; }
            dragging = false;
        }

        public virtual void OnScroll(PointerEventData _eventData)
        {
            if (!IsActive()) { return; }
            Vector2 delta = _eventData.scrollDelta;
            if (m_Vertical && !m_Horizontal && Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) { delta.y = delta.x; }
            if (m_Horizontal && !m_Vertical && Mathf.Abs(delta.y) > Mathf.Abs(delta.x)) { delta.x = delta.y; }
            MoveContent(new Vector2(delta.x, -delta.y) * m_ScrollSensitivity);
        }
    }
}
