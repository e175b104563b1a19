/*
 * Runs weather events, one at a time. After InitMeteoHandler sets up the managers, one coroutine
 * launches a queued event or, by chance, a random event whose terraform stages fit the world. A
 * second coroutine blends the active event in and out over its duration. That blend value drives
 * environment volume, sound, rain particles and terrain wetness. When the duration ends, the
 * event's asteroid copy is removed and the audio stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft;

[RequireComponent(typeof(MeteoSendInSpace))]
public class MeteoHandler : MonoBehaviour
{
	[Tooltip("Meteo get update every X seconds")]
	public float updateTimer;

	public MeteoSound meteoSound;

	private List<MeteoEventData> meteoEvents;

	private List<MeteoEventData> meteoEventQueue = new List<MeteoEventData>();

	private MeteoEventData selectedDataMeteoEvent;

	private AsteroidEventData selectedAsteroidEventData;

	private EnvironmentVolumeVariables referenceEnvDataMeteoEvent;

	private EnvironmentUpdater environmentUpdater;

	private WorldUnitsHandler worldUnitsHandler;

	private AsteroidsHandler asteroidsHandler;

	private PlayerParticles playerParticles;

	private TerrainVisualsHandler terrainVisualsHandler;

	[Tooltip("Try to launch an event Every X Seconds")]
	public float tryToLaunchEventEvery;

	[Tooltip("X chance on hundred to be launched per try")]
	public float eventChanceOnOneHundred;

	private float timeNewMeteoSet;

	private bool shouldNotRain;

	public void InitMeteoHandler(List<MeteoEventData> _meteoEvents)
	{
		meteoEvents = _meteoEvents;
		environmentUpdater = Managers.GetManager<EnvironmentUpdater>();
		asteroidsHandler = Managers.GetManager<AsteroidsHandler>();
		terrainVisualsHandler = Managers.GetManager<TerrainVisualsHandler>();
		playerParticles = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerParticles();
		worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
		referenceEnvDataMeteoEvent = ScriptableObject.CreateInstance<EnvironmentVolumeVariables>();
		// This keeps the update loop from being scheduled with a zero wait.
		if (updateTimer == 0f)
		{
			updateTimer = 0.1f;
		}
		// A larger occurrence modifier shortens the gap between launch tries: 60 s with a modifier
		// of 2 tries every 30 s.
		StartCoroutine(TryToLaunchAnEvent(tryToLaunchEventEvery / Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetMeteoOccurenceModifier()));
		StartCoroutine(UpdateMeteo());
	}

	private IEnumerator UpdateMeteo()
	{
		while (true)
		{
			float meteoLerpValue = GetMeteoLerpValue();
			if (selectedDataMeteoEvent != null)
			{
				// The update is skipped while the blend value is unchanged, so nothing is rebuilt
				// during the steady full-strength phase.
				if (meteoLerpValue != referenceEnvDataMeteoEvent.lerpValue)
				{
					if (selectedDataMeteoEvent.environmentVolume != null)
					{
						// A fresh copy of the event's volume is made on each change, so the asset
						// itself is not modified.
						referenceEnvDataMeteoEvent = UnityEngine.Object.Instantiate(selectedDataMeteoEvent.environmentVolume);
						EnvironmentVolumeLerper.LerpEnvironmentVariables(referenceEnvDataMeteoEvent, referenceEnvDataMeteoEvent, selectedDataMeteoEvent.environmentVolume, meteoLerpValue);
						referenceEnvDataMeteoEvent.lerpValue = meteoLerpValue;
						referenceEnvDataMeteoEvent.id = "Meteo";
						environmentUpdater.SetVolumeData(referenceEnvDataMeteoEvent);
					}
					meteoSound.SetMeteoLerpValue(meteoLerpValue);
					if (selectedDataMeteoEvent.rainEmission > 0)
					{
						// Rain is scaled first by the performance level and then by the blend
						// value.
						int rainEmission = Performances.ReduceIntAccordingToLevel(selectedDataMeteoEvent.rainEmission, Performances.LowFPSLevel.low);
						playerParticles.SetRainParticlesEmission(Mathf.Lerp(0f, rainEmission, meteoLerpValue));
					}
					terrainVisualsHandler.SetTerrainWetness(meteoLerpValue, selectedDataMeteoEvent.wetness);
				}
				// This is checked on every tick, after any blend update, so rain stays off where
				// it should not fall.
				if (shouldNotRain)
				{
					playerParticles.SetRainParticlesEmission(0f);
				}
			}
			yield return new WaitForSeconds(updateTimer);
		}
	}

	private IEnumerator TryToLaunchAnEvent(float timeRepeat)
	{
		while (true)
		{
			TryToLaunchAnEventLogic();
			yield return new WaitForSeconds(timeRepeat);
		}
	}

	private void TryToLaunchAnEventLogic()
	{
		// A queued event waits until no event is active and then takes priority over the random
		// roll. Only one queued event is taken per try.
		if (meteoEventQueue.Count > 0 && selectedDataMeteoEvent == null)
		{
			LaunchSpecificMeteoEvent(meteoEventQueue[0]);
			meteoEventQueue.RemoveAt(0);
			return;
		}
		// Example: with eventChanceOnOneHundred at 25, a roll of 10 launches an event and a roll
		// of 40 does not.
		float roll = Random.Range(0f, 100f);
		if (eventChanceOnOneHundred > roll)
		{
			LaunchRandomMeteoEvent();
		}
	}

	private void LaunchRandomMeteoEvent()
	{
		if (!GameConfig.IsTrailerBuild && !(selectedDataMeteoEvent != null))
		{
			int maxTries = 100;
			// Up to 100 random picks are checked against the current world values. If none fits,
			// no event starts on this try.
			for (int i = 0; i < maxTries; i++)
			{
				MeteoEventData meteoEventData = meteoEvents[Random.Range(0, meteoEvents.Count)];
				if (worldUnitsHandler.IsWorldValuesAreBetweenStages(meteoEventData.GetMeteoStartTerraformStage(), meteoEventData.GetMeteoStopTerraformStage()))
				{
					LaunchSpecificMeteoEvent(meteoEventData);
					break;
				}
			}
		}
	}

	private float GetMeteoLerpValue()
	{
		if (selectedDataMeteoEvent == null)
		{
			return 0f;
		}
		// The duration splits into fifths: fade in over the first, full strength through the next
		// three, fade out over the last. Example: with 100 s, elapsed 10 gives 0.5, 50 gives 1, 90
		// gives 0.5, and 100 or more ends the event.
		float fadeDuration = selectedDataMeteoEvent.duration / 5f;
		float elapsed = Time.time - timeNewMeteoSet;
		if (elapsed < fadeDuration)
		{
			return elapsed / fadeDuration;
		}
		if (elapsed > fadeDuration * 4f && elapsed < selectedDataMeteoEvent.duration)
		{
			return (selectedDataMeteoEvent.duration - elapsed) / fadeDuration;
		}
		if (elapsed < selectedDataMeteoEvent.duration)
		{
			return 1f;
		}
		// The event ends here, as a side effect of reading the blend value, so UpdateMeteo must
		// keep polling for events to finish.
		if (selectedAsteroidEventData != null)
		{
			asteroidsHandler.RemoveAsteroidEvent(selectedAsteroidEventData);
		}
		selectedDataMeteoEvent = null;
		selectedAsteroidEventData = null;
		meteoSound.StopMeteoAudio();
		return 0f;
	}

	public void QueueMeteoEvent(MeteoEventData _meteoEvent)
	{
		meteoEventQueue.Add(_meteoEvent);
	}

	public void LaunchSpecificMeteoEvent(MeteoEventData _meteoEvent)
	{
		selectedDataMeteoEvent = _meteoEvent;
		meteoSound.StartMeteoAudio(_meteoEvent);
		selectedAsteroidEventData = null;
		if (_meteoEvent.asteroidEventData != null)
		{
			// The asteroid data is copied, so spawning changes the copy's counters rather than the
			// asset's.
			selectedAsteroidEventData = UnityEngine.Object.Instantiate(_meteoEvent.asteroidEventData);
		}
		// A null value here is ignored by AddAsteroidEvent.
		asteroidsHandler.AddAsteroidEvent(selectedAsteroidEventData);
		if (Application.isEditor && _meteoEvent.environmentVolume != null)
		{
			Debug.Log("Start Meteo Event " + _meteoEvent.environmentVolume.name);
		}
		// The blend timer restarts from this moment.
		timeNewMeteoSet = Time.time;
	}

	public void SendSomethingInSpace(Group _group)
	{
		// A group with no mapped event queues nothing.
		MeteoEventData correspondingMeteoEvent = GetComponent<MeteoSendInSpace>().GetCorrespondingMeteoEvent(_group);
		if (correspondingMeteoEvent != null)
		{
			QueueMeteoEvent(correspondingMeteoEvent);
		}
	}

	public void SetIsInLivable(bool _isInLivable)
	{
		meteoSound.IsInLivable(_isInLivable);
	}

	public void SetShouldNotRain(bool _shouldNotRain)
	{
		shouldNotRain = _shouldNotRain;
		meteoSound.IsWhereItShouldNotRain(_shouldNotRain);
	}
}
