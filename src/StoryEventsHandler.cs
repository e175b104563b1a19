/*
 * Drives story events. A coroutine wakes at an interval derived from eventsTryEveryHour and tries
 * to launch one random eligible event from availableEvents, while manualEvents launch only through
 * explicit calls. Launching records the event, queues its message and meteo event, notifies every
 * registered GameEvent except the triggering one, and may unlock a group. The triggered list comes
 * from SetTriggeredEvents and must be set before any launch or trigger check, since those read it
 * directly. GetHasInitedStoryEvent reports whether it is set.
 */
namespace SpaceCraft
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	public class StoryEventsHandler : MonoBehaviour
	{
		// List of registered avents
		private List<GameEvent> registeredGameEvent = new List<GameEvent>();

		[Tooltip("Try to launch an event X times per hour")]
		public float eventsTryEveryHour;
		[Tooltip("Try to launch an event every second (only in editor)")]
		public bool testEventsOnEditor;
        [Tooltip("Events that can be triggered randomly")]
        public List<StoryEventData> availableEvents;
        [Tooltip("Events that wont trigger randomly")]
        public List<StoryEventData> manualEvents;
		private WorldUnitsHandler worldUnitsHandler;
        private List<StoryEvent> triggeredStoryEvents;

        private void Start()
		{
			if (eventsTryEveryHour == 0)
			{
				// A zero rate defaults to 2 tries per hour, giving 3600 / 2 = 1800 seconds between
				// tries.
				eventsTryEveryHour = 2f;
			}
			if (testEventsOnEditor && Application.isEditor) // If used in editor for testing
			{
				// 3600 tries per hour makes the interval 3600 / 3600 = 1 second.
				eventsTryEveryHour = 3600;
			}
			worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
			StartCoroutine(TryToLaunchAnEvent(3600f / eventsTryEveryHour));
		}

		private IEnumerator TryToLaunchAnEvent(float timeRepeat)
		{
			while (true)
			{
				// The wait comes first, so the first attempt happens one full interval after
				// Start.
				yield return new WaitForSeconds(timeRepeat);
				if (Application.isEditor)
                {
					Debug.Log("Try to launch Story Event");
				}
				TryToLaunchAnEventLogic();
			}
		}

		// Story Events logic
		private void TryToLaunchAnEventLogic()
		{
			// Try X times if you have at least 1 event that can launch
			int _tryAmount = 200;
			// Failed picks are removed from a copy, leaving the configured list untouched. Each
			// failure removes one candidate, so an attempt ends after at most Count picks. The cap
			// of 200 matters only for longer lists.
			List<StoryEventData> _availableStoryEventsCopy = new List<StoryEventData>(availableEvents);
			for (int i = 0; i < _tryAmount; i++)
			{
				if( _availableStoryEventsCopy.Count < 1)
                {
					break;
                }
				int _eventID = Random.Range(0, _availableStoryEventsCopy.Count);
				StoryEventData _pickedEvent = _availableStoryEventsCopy[_eventID];

				// The checks run in order: terraform window, random chance, repeat rule,
				// prerequisite events, then constructed groups. The first pick to pass all of them
				// launches and ends the attempt.
				if (worldUnitsHandler.IsWorldValuesAreBetweenStages(_pickedEvent.GetStoryEventStartTerraformStage(), _pickedEvent.GetStoryEventStopTerraformStage()))
				{
					if (_pickedEvent.GetChanceToAppear() >= Random.Range(0, 100))
					{
						if (_pickedEvent.CanBeTriggeredMultipleTimes() || !EventHasBeenTriggered(_pickedEvent))
						{
							if (EventsHasBeenTriggered(_pickedEvent.GetOnlyIfAllHaveTriggered()) && GroupsRequirementsMet(_pickedEvent.GetOnlyIfGroupsConstructed()))
							{
								LaunchSpecificStoryEventEvent(_pickedEvent);
								return;
							}
						}
					}
				}
				// Any failing check lands here, including a lost chance roll, so each event is
				// rolled at most once per attempt.
				_availableStoryEventsCopy.RemoveAt(_eventID);
			}
		}

		public bool GetHasInitedStoryEvent()
		{
			return triggeredStoryEvents != null;
		}

		/// <summary>
		/// Manual launches also enter here and skip every eligibility check, so even once-only
		/// events are recorded each time.
		/// </summary>
		public void LaunchSpecificStoryEventEvent(StoryEventData _storyEventData, GameEvent _triggeringGameEvent = null)
		{
			triggeredStoryEvents.Add(new StoryEvent(_storyEventData));
            if (Application.isEditor)
            {
				Debug.Log("Launch Story Event : " + _storyEventData.id);
			}
            MessageData _messageData = _storyEventData.GetStoryEventMessageDataStart();
            if (_messageData != null)
			{

				Managers.GetManager<MessagesHandler>().AddNewReceivedMessage(_messageData, true);
			}
			MeteoEventData _meteoData = _storyEventData.GetStoryMeteoEvent();
			if (_meteoData != null)
			{
				Managers.GetManager<MeteoHandler>().QueueMeteoEvent(_meteoData);
			}
			foreach (GameEvent _gameEvent in registeredGameEvent)
			{
				// Skipping the caller keeps a GameEvent that launched this story event from being
				// told about its own launch.
				if (_gameEvent != _triggeringGameEvent)
				{
					_gameEvent.AnEventHasBeenTriggered(_storyEventData);
				}
			}
			if (_storyEventData.GetUnlockGroupOnReceive() != null)
            {
				// Unlocks with the second flag true, unlike the game settings unlocks, which pass
				// false for both.
				GroupsHandler.UnlockGroupGlobally(GroupsHandler.GetGroupViaId(_storyEventData.GetUnlockGroupOnReceive().id), false, true);
			}
		}


		// Add a registered event to the list
		public void RegisterGameEvent(GameEvent _gameEvent)
		{
			// The Contains check keeps each GameEvent registered once, so it is notified once per
			// launch.
			if (!registeredGameEvent.Contains(_gameEvent))
			{
				registeredGameEvent.Add(_gameEvent);
			}
		}

		// Remove a registered event to the list
		public void UnRegisterGameEvent(GameEvent _gameEvent)
		{
			if (registeredGameEvent.Contains(_gameEvent))
			{
				registeredGameEvent.Remove(_gameEvent);
			}
		}

        public void SetTriggeredEvents(List<StoryEvent> _triggeredEvents)
        {
			// Keeps the caller's list itself, so later launches add to that same list.
			triggeredStoryEvents = _triggeredEvents;
        }

		public List<StoryEvent> GetTriggeredStoryEvents()
        {
			return triggeredStoryEvents;
        }
		/// <summary>
		/// Available events are searched before manual ones, and the first id match wins.
		/// </summary>
		public StoryEventData GetStoryEventDataViaId(string _id)
        {
			foreach(StoryEventData _storyEventData in availableEvents)
            {
				if(_storyEventData.id == _id)
                {
					return _storyEventData;
                }

			}
			foreach (StoryEventData _storyEventData in manualEvents)
			{
				if (_storyEventData.id == _id)
				{
					return _storyEventData;
				}

			}
			return null;
		}

		private bool EventsHasBeenTriggered(List<StoryEventData> _storyEventsData)
        {
            // An empty prerequisite list returns true.
            foreach (StoryEventData _storyEventData in _storyEventsData)
            {
				if (!EventHasBeenTriggered(_storyEventData))
                {
					return false;
                }
    
            }
            return true;
        }
		public bool EventHasBeenTriggered(StoryEventData _storyEventData)
		{
			foreach (StoryEvent _storyEvent in triggeredStoryEvents)
			{
				// Compares asset references, not ids.
				if (_storyEvent.GetStoryEventData() == _storyEventData)
				{
					return true;
				}
			}
			return false;
		}

		private bool GroupsRequirementsMet(List<GroupDataConstructible> _groupsConstructibleRequired)
        {
            // Returns true for an empty list and false on the first group that WorldObjectsHandler
            // reports as not constructed.
            foreach (GroupDataConstructible _testGroup in _groupsConstructibleRequired)
            {
                if (!WorldObjectsHandler.HasConstructedGroup(_testGroup))
                {
					return false;
                }
            }
			return true;
        }
	}
}
