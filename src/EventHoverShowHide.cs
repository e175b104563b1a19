/*
 * Shows a list of objects while the pointer is over this object and hides them when it leaves.
 * SetHoverShowHide stores the list and registers enter and exit listeners through EventsHelpers,
 * so nothing reacts until it has been called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class EventHoverShowHide : MonoBehaviour
    {
        List<GameObject> toShowOnHover;

        /// <summary>
        /// Each call adds two more EventTrigger components, so calling it twice makes every hover
        /// event fire twice.
        /// </summary>
        public void SetHoverShowHide(List<GameObject> _toShowOnHover)
        {
            toShowOnHover = _toShowOnHover;

            //set events
            EventsHelpers.AddTriggerEvent(gameObject, UnityEngine.EventSystems.EventTriggerType.PointerEnter, OnHovered);
            EventsHelpers.AddTriggerEvent(gameObject, UnityEngine.EventSystems.EventTriggerType.PointerExit, OnHoveredOut);
        }



        private void OnHovered(EventTriggerCallbackData eventTriggerCallbackData)
        {
            SetDisplays(true);
        }


        private void OnHoveredOut(EventTriggerCallbackData eventTriggerCallbackData)
        {
            SetDisplays(false);
        }

        /// <summary>
        /// The same flag is applied to every object in the list; none of them is checked or toggled
        /// individually.
        /// </summary>
        private void SetDisplays(bool _display)
        {
            foreach (GameObject item in toShowOnHover)
            {
                item.SetActive(_display);
            }
        }
    }
}
