using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace SpaceCraft
{
    /// <summary>
    /// Makes its GameObject larger by a fixed amount while the pointer is over it. The original
    /// scale is saved so it can be put back.
    /// </summary>
    public class EventHoverIncrease : MonoBehaviour
    {
        private Vector3 defaultIncreaseFactor = new Vector3(0.1f, 0.1f, 0.1f);
        private Vector3 increaseFactor;
        private Vector3 originalSize;
        private bool hovered;

        /// <summary>
        /// A zero or omitted factor is replaced by 0.1 on each axis. For example, a scale of
        /// (1,1,1) becomes (1.1,1.1,1.1) on enter and goes back to (1,1,1) on exit.
        /// </summary>
        public void SetHoverGroupEvent(Vector3 _increaseFactor = default)
        {
            if (_increaseFactor == new Vector3())
            {
                _increaseFactor = defaultIncreaseFactor;
            }
            // The original scale is recorded at setup time, not at hover time.
            increaseFactor = _increaseFactor; originalSize = gameObject.transform.localScale;
            EventsHelpers.AddTriggerEvent(gameObject, EventTriggerType.PointerEnter, OnImageHovered);
            EventsHelpers.AddTriggerEvent(gameObject, EventTriggerType.PointerExit, OnImageHoveredOut);
        }

        private void OnImageHovered(EventTriggerCallbackData eventTriggerCallbackData)
        {
            gameObject.transform.localScale += increaseFactor;
            hovered = true;
        }

        private void OnImageHoveredOut(EventTriggerCallbackData eventTriggerCallbackData)
        {
            gameObject.transform.localScale -= increaseFactor;
            hovered = false;
        }

        /// <summary>
        /// If the object is disabled while hovered, its exit event may never arrive. The scale is
        /// therefore restored to the saved original here.
        /// </summary>
        void OnDisable()
        {
            if (hovered)
            {
                gameObject.transform.localScale = originalSize;
            }
        }
    }
}
