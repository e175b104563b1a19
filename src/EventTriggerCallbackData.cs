/*
 * Carries the pointer event together with the group, world object and integer that
 * EventsHelpers.AddTriggerEvent captured at registration, so every trigger listener can share one
 * callback signature.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SpaceCraft
{
    public class EventTriggerCallbackData
    {
        public PointerEventData pointerEventData;
        public Group group;
        public WorldObject worldObject;
        public int intValue;

        public EventTriggerCallbackData(PointerEventData _pointerEventData, Group _group, WorldObject _worldObject, int _intValue)
        {
            pointerEventData = _pointerEventData;
            group = _group;
            worldObject = _worldObject;
            intValue = _intValue;
        }
    }
}
