/*
 * Shows one set of objects and hides another once the linked story event has happened, optionally
 * destroying this whole object instead.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SpaceCraft
{
    public class GameEventShowDependingOnStoryEvent : GameEvent
    {

        public List<GameObject> toShowWhenStoryEventIsSet;
        public List<GameObject> toHideWhenStoryEventIsSet;

        public bool completlyDestroyInsteadOfHiding;



        /// <summary>
        /// The test is for exactly 1, so only the value set by a trigger or by the
        /// already-triggered check shows the first list; any other state shows the hide list. The
        /// component disables itself on every call, so Update does not keep advancing the state.
        /// </summary>
        public override void UpdateEvent()
        {
            foreach (GameObject go in toShowWhenStoryEventIsSet)
            {
                go.SetActive(eventState == 1);
            }

            foreach (GameObject go in toHideWhenStoryEventIsSet)
            {
                go.SetActive(!(eventState == 1));
            }

            this.enabled = false;

            if (completlyDestroyInsteadOfHiding && eventState == 1)
            {
                Destroy(this.gameObject);
            }
        }

        public override void AnEventHasBeenTriggered(StoryEventData _storyEvent)
        {
            if (_storyEvent == linkedStoryEvent)
            {
                eventState = 1;
            }


            base.AnEventHasBeenTriggered(_storyEvent);
        }
    }

}
