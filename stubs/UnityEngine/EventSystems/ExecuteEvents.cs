// Stand-in for UnityEngine.EventSystems.ExecuteEvents (Unity's engine is not available here): sends an event to
// the handler components of an object, or of the first object up the parent chain that has one.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 _handler, BaseEventData _eventData);

        public static EventFunction<IPointerEnterHandler> pointerEnterHandler
        {
            get { return (h, d) => h.OnPointerEnter(ValidateEventData<PointerEventData>(d)); }
        }

        public static EventFunction<IPointerExitHandler> pointerExitHandler
        {
            get { return (h, d) => h.OnPointerExit(ValidateEventData<PointerEventData>(d)); }
        }

        public static EventFunction<IPointerDownHandler> pointerDownHandler
        {
            get { return (h, d) => h.OnPointerDown(ValidateEventData<PointerEventData>(d)); }
        }

        public static EventFunction<IPointerUpHandler> pointerUpHandler
        {
            get { return (h, d) => h.OnPointerUp(ValidateEventData<PointerEventData>(d)); }
        }

        public static EventFunction<IPointerClickHandler> pointerClickHandler
        {
            get { return (h, d) => h.OnPointerClick(ValidateEventData<PointerEventData>(d)); }
        }

        public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag
        {
            get { return (h, d) => h.OnInitializePotentialDrag(ValidateEventData<PointerEventData>(d)); }
        }

        public static EventFunction<IBeginDragHandler> beginDragHandler
        {
            get { return (h, d) => h.OnBeginDrag(ValidateEventData<PointerEventData>(d)); }
        }

        public static EventFunction<IDragHandler> dragHandler
        {
            get { return (h, d) => h.OnDrag(ValidateEventData<PointerEventData>(d)); }
        }

        public static EventFunction<IEndDragHandler> endDragHandler
        {
            get { return (h, d) => h.OnEndDrag(ValidateEventData<PointerEventData>(d)); }
        }

        public static EventFunction<IDropHandler> dropHandler
        {
            get { return (h, d) => h.OnDrop(ValidateEventData<PointerEventData>(d)); }
        }

        public static EventFunction<IScrollHandler> scrollHandler
        {
            get { return (h, d) => h.OnScroll(ValidateEventData<PointerEventData>(d)); }
        }

        public static EventFunction<IUpdateSelectedHandler> updateSelectedHandler
        {
            get { return (h, d) => h.OnUpdateSelected(d); }
        }

        public static EventFunction<ISelectHandler> selectHandler
        {
            get { return (h, d) => h.OnSelect(d); }
        }

        public static EventFunction<IDeselectHandler> deselectHandler
        {
            get { return (h, d) => h.OnDeselect(d); }
        }

        public static EventFunction<IMoveHandler> moveHandler
        {
            get { return (h, d) => h.OnMove(ValidateEventData<AxisEventData>(d)); }
        }

        public static EventFunction<ISubmitHandler> submitHandler
        {
            get { return (h, d) => h.OnSubmit(d); }
        }

        public static EventFunction<ICancelHandler> cancelHandler
        {
            get { return (h, d) => h.OnCancel(d); }
        }

        public static T1 ValidateEventData<T1>(BaseEventData _data) where T1 : class
        {
            if (!(_data is T1 valid))
            {
                // Null data also ends here, as this ArgumentException naming null. In Unity the
                // message is built with data.GetType(), so null data throws NullReferenceException
                // instead.
                throw new ArgumentException("Invalid type: " + (_data == null ? "null" : _data.GetType().Name) + " passed to event expecting " + typeof(T1).Name);
            }
            return valid;
        }

        private static bool ShouldSendToComponent<T>(Component _component)
        {
            if (!(_component is T) || !_component) { return false; }
            if (_component is Behaviour behaviour) { return behaviour.isActiveAndEnabled; }
            return true;
        }

        private static List<T> GetEventList<T>(GameObject _target) where T : IEventSystemHandler
        {
            List<T> handlers = new List<T>();
            if (_target == null || !_target.activeInHierarchy) { return handlers; }
            foreach (Component component in _target.GetComponents<Component>())
            {
                if (ShouldSendToComponent<T>(component)) { handlers.Add((T)(object)component); }
            }
            return handlers;
        }

        /// <summary>Sends the event to every handler of the object; a handler that throws is logged and the others still run.</summary>
        public static bool Execute<T>(GameObject _target, BaseEventData _eventData, EventFunction<T> _functor) where T : IEventSystemHandler
        {
            List<T> handlers = GetEventList<T>(_target);
            foreach (T handler in handlers)
            {
                // This skips a handler that an earlier handler destroyed during the same pass.
                // Unity calls every handler it collected before the first call.
                if (handler is Component component && !component) { continue; }
                try
                {
                    _functor(handler, _eventData);
                }
                catch (Exception e)
                {
                    PlayerLoop.Report(e);
                }
            }
            return handlers.Count > 0;
        }

        /// <summary>Sends the event to the first object from the root up its parents that handles it; returns that object.</summary>
        public static GameObject ExecuteHierarchy<T>(GameObject _root, BaseEventData _eventData, EventFunction<T> _functor) where T : IEventSystemHandler
        {
            for (Transform t = _root != null ? _root.transform : null; t != null; t = t.parent)
            {
                if (Execute(t.gameObject, _eventData, _functor)) { return t.gameObject; }
            }
            return null;
        }

        public static bool CanHandleEvent<T>(GameObject _target) where T : IEventSystemHandler
        {
            return GetEventList<T>(_target).Count > 0;
        }

        /// <summary>The first object from the root up its parents that can handle the event, or null.</summary>
        public static GameObject GetEventHandler<T>(GameObject _root) where T : IEventSystemHandler
        {
            for (Transform t = _root != null ? _root.transform : null; t != null; t = t.parent)
            {
                if (CanHandleEvent<T>(t.gameObject)) { return t.gameObject; }
            }
            return null;
        }
    }
}
