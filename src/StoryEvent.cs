namespace SpaceCraft
{
    using UnityEngine;

    // Class which had the triggered SO StoryEventData
	public class StoryEvent
	{
        public StoryEventData storyEventData;

        public StoryEvent(StoryEventData _storyEventData)
		{
			this.storyEventData = _storyEventData;
		}

		public StoryEventData GetStoryEventData()
        {
			return storyEventData;
        }
	}
}
