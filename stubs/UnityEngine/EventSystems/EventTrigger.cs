// Stand-in for UnityEngine.EventSystems.EventTrigger (Unity's engine is not available here): a list of entries,
// each an event type and a callback, called when the object receives that event. It takes every event type, so
// (as in Unity) it keeps pointer, drag and scroll events from going on to its parents.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerEnter = 0,
        PointerExit = 1,
        PointerDown = 2,
        PointerUp = 3,
        PointerClick = 4,
        Drag = 5,
        Drop = 6,
        Scroll = 7,
        UpdateSelected = 8,
        Select = 9,
        Deselect = 10,
        Move = 11,
        InitializePotentialDrag = 12,
        BeginDrag = 13,
        EndDrag = 14,
        Submit = 15,
        Cancel = 16
    }

    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler,
        IPointerClickHandler, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler,
        IScrollHandler, IUpdateSelectedHandler, ISelectHandler, IDeselectHandler, IMoveHandler, ISubmitHandler, ICancelHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
            public TriggerEvent()
            {
            }
        }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();

            public Entry()
            {
            }
        }

        [SerializeField] private List<Entry> m_Delegates;

        protected EventTrigger()
        {
        }

        public List<Entry> triggers
        {
            get
            {
                if (m_Delegates == null) { m_Delegates = new List<Entry>(); }
                return m_Delegates;
            }
            set { m_Delegates = value; }
        }

        private void Execute(EventTriggerType _id, BaseEventData _eventData)
        {
            // This walks a copy of the list, so entries that a callback adds or removes take
            // effect only from the next event on. Unity walks the live list, up to the count it
            // read at the start.
            foreach (Entry entry in new List<Entry>(triggers))
            {
                if (entry.eventID == _id && entry.callback != null)
                {
                    entry.callback.Invoke(_eventData);
                }
            }
        }

        public virtual void OnPointerEnter(PointerEventData _eventData)
        {
            Execute(EventTriggerType.PointerEnter, _eventData);
        }

        public virtual void OnPointerExit(PointerEventData _eventData)
        {
            Execute(EventTriggerType.PointerExit, _eventData);
        }

        public virtual void OnPointerDown(PointerEventData _eventData)
        {
            Execute(EventTriggerType.PointerDown, _eventData);
        }

        public virtual void OnPointerUp(PointerEventData _eventData)
        {
            Execute(EventTriggerType.PointerUp, _eventData);
        }

        public virtual void OnPointerClick(PointerEventData _eventData)
        {
            Execute(EventTriggerType.PointerClick, _eventData);
        }

        public virtual void OnInitializePotentialDrag(PointerEventData _eventData)
        {
            Execute(EventTriggerType.InitializePotentialDrag, _eventData);
        }

        public virtual void OnBeginDrag(PointerEventData _eventData)
        {
            Execute(EventTriggerType.BeginDrag, _eventData);
        }

        public virtual void OnDrag(PointerEventData _eventData)
        {
            Execute(EventTriggerType.Drag, _eventData);
        }

        public virtual void OnEndDrag(PointerEventData _eventData)
        {
            Execute(EventTriggerType.EndDrag, _eventData);
        }

        public virtual void OnDrop(PointerEventData _eventData)
        {
            Execute(EventTriggerType.Drop, _eventData);
        }

        public virtual void OnScroll(PointerEventData _eventData)
        {
            Execute(EventTriggerType.Scroll, _eventData);
        }

        public virtual void OnUpdateSelected(BaseEventData _eventData)
        {
            Execute(EventTriggerType.UpdateSelected, _eventData);
        }

        public virtual void OnSelect(BaseEventData _eventData)
        {
            Execute(EventTriggerType.Select, _eventData);
        }

        public virtual void OnDeselect(BaseEventData _eventData)
        {
            Execute(EventTriggerType.Deselect, _eventData);
        }

        public virtual void OnMove(AxisEventData _eventData)
        {
            Execute(EventTriggerType.Move, _eventData);
        }

        public virtual void OnSubmit(BaseEventData _eventData)
        {
            Execute(EventTriggerType.Submit, _eventData);
        }

        public virtual void OnCancel(BaseEventData _eventData)
        {
            Execute(EventTriggerType.Cancel, _eventData);
        }
    }
}
