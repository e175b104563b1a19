/*
 * Hands drag and scroll events received by this element on to the nearest ScrollRect above it.
 * This lets a scroll view keep scrolling when the pointer is over a child that would otherwise
 * take those events.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class EventFixScrollRect : MonoBehaviour , IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        private ScrollRect MainScroll;

        void Start()
        {
            // GetComponentInParent also checks this GameObject itself. The lookup runs once in
            // Start, so every handler below depends on Start having run.
            MainScroll = gameObject.GetComponentInParent<ScrollRect>();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            MainScroll.OnBeginDrag(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            MainScroll.OnDrag(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            MainScroll.OnEndDrag(eventData);
        }

        public void OnScroll(PointerEventData data)
        {
            MainScroll.OnScroll(data);
        }
    }
}
