/*
 * Registers pointer-event callbacks on a GameObject by adding EventTrigger components, and removes
 * all of them again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using SpaceCraft;

namespace SpaceCraft
{
    public static class EventsHelpers
    {
        public static void AddTriggerEvent(GameObject _gameObject, EventTriggerType _triggerType, Action<EventTriggerCallbackData> _callBack, Group _group = null, WorldObject _worldObject = null, int _intValue = 0)
        {
            var entry = new EventTrigger.Entry();

            entry.eventID = _triggerType;
            // The lambda captures the group, world object and integer, so each firing hands the
            // callback those values together with the event data cast to PointerEventData.
            entry.callback.AddListener((data) => { _callBack(new EventTriggerCallbackData((PointerEventData)data, _group, _worldObject, _intValue)); });
            // A new EventTrigger component is added on every call rather than reusing an existing
            // one.
            _gameObject.AddComponent<EventTrigger>().triggers.Add(entry);
        }


        public static void CleanTriggerEvents(GameObject _gameObject)
        {
            EventTrigger[] triggers = _gameObject.GetComponents<EventTrigger>();

            foreach (EventTrigger trigger in triggers)
            {
                // Object.Destroy takes effect at the end of the current frame, so the triggers
                // still exist until then.
                UnityEngine.Object.Destroy(trigger);
            }
        }
    }
}
