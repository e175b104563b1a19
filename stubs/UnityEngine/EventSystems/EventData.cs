// Stand-in for UnityEngine.EventSystems' event data (Unity's engine is not available here): BaseEventData,
// PointerEventData (button, position, press and hover objects...) and AxisEventData, handed to the handlers.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public enum MoveDirection
    {
        Left = 0,
        Up = 1,
        Right = 2,
        Down = 3,
        None = 4
    }

    public abstract class AbstractEventData
    {
        protected bool m_Used;

        public virtual bool used
        {
            get { return m_Used; }
        }

        public virtual void Reset()
        {
            m_Used = false;
        }

        public virtual void Use()
        {
            m_Used = true;
        }
    }

    public class BaseEventData : AbstractEventData
    {
        private readonly EventSystem eventSystem;

        public BaseEventData(EventSystem _eventSystem)
        {
            eventSystem = _eventSystem;
        }

        /// <summary>The object the event system has selected.</summary>
        public GameObject selectedObject
        {
            // With no event system, the getter gives null and the setter does nothing in this
            // stub. Unity's BaseEventData uses its event system without that check, so there it
            // throws.
            get { return eventSystem != null ? eventSystem.currentSelectedGameObject : null; }
            set
            {
                if (eventSystem != null) { eventSystem.SetSelectedGameObject(value, this); }
            }
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem _eventSystem) : base(_eventSystem)
        {
            eligibleForClick = false;
            pointerId = -1;
            position = Vector2.zero;
            delta = Vector2.zero;
            pressPosition = Vector2.zero;
            clickTime = 0f;
            clickCount = 0;
            scrollDelta = Vector2.zero;
            useDragThreshold = true;
            dragging = false;
            button = InputButton.Left;
            hovered = new List<GameObject>();
        }

        public GameObject pointerEnter { get; set; }

        public GameObject lastPress { get; private set; }

        public GameObject rawPointerPress { get; set; }

        public GameObject pointerDrag { get; set; }

        public GameObject pointerClick { get; set; }

        public List<GameObject> hovered;

        public bool eligibleForClick { get; set; }

        public int pointerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 delta { get; set; }

        public Vector2 pressPosition { get; set; }

        public float clickTime { get; set; }

        public int clickCount { get; set; }

        public Vector2 scrollDelta { get; set; }

        public bool useDragThreshold { get; set; }

        public bool dragging { get; set; }

        public InputButton button { get; set; }

        /// <summary>The object that received the press; setting it remembers the previous one in lastPress.</summary>
        public GameObject pointerPress
        {
            get { return pressObject; }
            set
            {
                if (pressObject == value) { return; }
                lastPress = pressObject;
                pressObject = value;
            }
        }

        private GameObject pressObject;
    }

    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem _eventSystem) : base(_eventSystem)
        {
            moveVector = Vector2.zero;
            moveDir = MoveDirection.None;
        }

        public Vector2 moveVector { get; set; }

        public MoveDirection moveDir { get; set; }
    }
}
