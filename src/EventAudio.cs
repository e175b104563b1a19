/*
 * Plays a UI sound through the global audio handler when the pointer enters this GameObject.
 * Calling one of the two public setters registers the trigger and chooses the hover or the move
 * sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SpaceCraft
{
    public class EventAudio : MonoBehaviour
    {
        public void SetUiHoverAudio()
        {
            EventsHelpers.AddTriggerEvent(gameObject, EventTriggerType.PointerEnter, OnUiHovered);
        }

        public void SetUiMoveAudio()
        {
            EventsHelpers.AddTriggerEvent(gameObject, EventTriggerType.PointerEnter, OnUiMove);
        }
        
        
        /// <summary>
        /// The trigger data is ignored; only the sound is played.
        /// </summary>
        private void OnUiHovered(EventTriggerCallbackData eventTriggerCallbackData)
        {
            Managers.GetManager<GlobalAudioHandler>().PlayUiHover();    
        }
        
        private void OnUiMove(EventTriggerCallbackData eventTriggerCallbackData)
        {
            Managers.GetManager<GlobalAudioHandler>().PlayUiMove();   
        }
    }
}
