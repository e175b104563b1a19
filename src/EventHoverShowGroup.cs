/*
 * Shows the info panel for a group beside this element while the pointer is over it, and hides the
 * panel on exit or when the element is destroyed. A single info displayer is shared by every
 * instance through a static field. The displayer is fetched from the displayers handler the first
 * time any instance is set up. The block switches passed at setup decide which sections the panel
 * shows.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SpaceCraft
{
    public class EventHoverShowGroup : MonoBehaviour
    {
        private static GroupInfosDisplayer groupInfosDisplayer;
        private Canvas parentCanvas;
        private GroupInfosDisplayerBlocksSwitches blocksSwitches;
        private Group associatedGroup;

        public void SetHoverGroupEvent(Group _group, GroupInfosDisplayerBlocksSwitches _blocksSwitches)
        {
            // A null group leaves the component without any triggers, so hovering does nothing.
            if (_group == null)
            {
                return;
            }
            
            associatedGroup = _group;
            if (groupInfosDisplayer == null)
            {
                groupInfosDisplayer = Managers.GetManager<DisplayersHandler>().GetGroupInfosDisplayer();
            }

            blocksSwitches = _blocksSwitches;
            EventsHelpers.AddTriggerEvent(gameObject, EventTriggerType.PointerEnter, OnImageHovered, _group);
            EventsHelpers.AddTriggerEvent(gameObject, EventTriggerType.PointerExit, OnImageHoveredOut);
            gameObject.AddComponent<EventAudio>().SetUiHoverAudio();
        }

        /// <summary>
        /// This is public and takes an optional argument, so it can also be called directly, not
        /// only by the trigger. The parent canvas is looked up once, on first use.
        /// </summary>
        public void OnImageHovered(EventTriggerCallbackData eventTriggerCallbackData = null)
        {
            if (parentCanvas == null)
            {
                parentCanvas = GetComponentInParent<Canvas>();
            }
            Vector2 pos;

            // The element's world position is treated as a screen point with no camera, as for an
            // overlay canvas, and converted into local coordinates of the canvas rectangle.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.GetComponent<RectTransform>(),gameObject.transform.position, null, out pos);
            // The panel is shifted 250 to the right and 125 down from the element, so it sits
            // beside the element rather than on top of it.
            pos += new Vector2(250, -125);
            groupInfosDisplayer.Show(pos, associatedGroup, blocksSwitches);
        }

        private void OnImageHoveredOut(EventTriggerCallbackData eventTriggerCallbackData)
        {
            groupInfosDisplayer.Hide();
        }

        void OnDestroy()
        {
            groupInfosDisplayer.Hide();
        }
    }
}
