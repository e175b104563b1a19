/*
 * Asset describing one story event: an optional opening message, meteo event and group to unlock,
 * plus the terraform window and percent chance that gate random launches. It also holds whether
 * the event can repeat, prerequisite events and required constructed groups. StoryEventsHandler
 * reads these through the getters. The last three methods find the scene's StoryEventsHandler with
 * FindObjectOfType, add this asset to one of its lists when no event with this id is registered
 * there, and refresh the available flag.
 */
namespace SpaceCraft
{
    using System.Collections.Generic;
    using UnityEngine;

    [CreateAssetMenu(fileName = "StoryEventData", menuName = "Planet Crafter/StoryEventData")]
	public class StoryEventData : ScriptableObject
	{
		public string id;
		public MessageData messageDataStart;
		[Tooltip("This event can only happen once")]
		public bool canOnlyBeTriggerdOnce;
		
		[Tooltip("Event can start after TerraformStage startvalue")]
		public TerraformStage startTerraformStage;
		[Tooltip("Event wont start after TerraformStage startvalue")]
		public TerraformStage stopTerraformStage;
		[Range(0, 100)]
		[Tooltip("If chance to appear is less than 100, when this event will be tried to be picked, it will have chanceToAppear to be picked")]
		public int chanceToAppear = 100;
        [Tooltip("The event can only launch if all events have already been triggered")]
        public List<StoryEventData> onlyIfAllEventsHaveTriggered;
        [Tooltip("The event can only launch if all groups have been constructed")]
        public List<GroupDataConstructible> onlyIfGroupsConstructed;
        public MeteoEventData meteoDataEvent;
		public GroupData unlockGroupOnReceive;

		/// <summary>
		/// Reflects only the last AvailabilityCheck and is not refreshed when the handler's lists
		/// change elsewhere.
		/// </summary>
		public bool available;

		public TerraformStage GetStoryEventStartTerraformStage()
        {
			return startTerraformStage;
        }
		public TerraformStage GetStoryEventStopTerraformStage()
        {
			return stopTerraformStage;
        }
        public MessageData GetStoryEventMessageDataStart()
        {
            return messageDataStart;
        }
        public MeteoEventData GetStoryMeteoEvent()
        {
			return meteoDataEvent;
        }
		public int GetChanceToAppear()
        {
            return chanceToAppear;
        }
		public bool CanBeTriggeredMultipleTimes()
        {
			return !canOnlyBeTriggerdOnce;
        }
        public List<GroupDataConstructible> GetOnlyIfGroupsConstructed()
        {
            return onlyIfGroupsConstructed;
        }
        public List<StoryEventData> GetOnlyIfAllHaveTriggered()
        {
            return onlyIfAllEventsHaveTriggered;
        }

		public GroupData GetUnlockGroupOnReceive()
        {
			return unlockGroupOnReceive;
        }

		public void AvailabilityCheck()
        {
			// True when an event with this id is in either the available or manual list, which
			// need not be this asset.
			available = FindObjectOfType<StoryEventsHandler>().GetStoryEventDataViaId(id) == null ? false : true;
        }
		public void AddToManualEvents()
        {
			StoryEventsHandler _storyEventsHandler = FindObjectOfType<StoryEventsHandler>();
			// The id lookup spans both lists, so an asset already among available events is not
			// added to manual events too.
			if(_storyEventsHandler.GetStoryEventDataViaId(id) == null)
            {
				_storyEventsHandler.manualEvents.Add(this);
			}
			AvailabilityCheck();
        }
		public void AddToAvailableEvents()
		{
			StoryEventsHandler _storyEventsHandler = FindObjectOfType<StoryEventsHandler>();
			if (_storyEventsHandler.GetStoryEventDataViaId(id) == null)
			{
				_storyEventsHandler.availableEvents.Add(this);
			}
			AvailabilityCheck();
		}
	}
}
