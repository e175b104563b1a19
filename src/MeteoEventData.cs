/*
 * Holds the settings for one weather event: its environment look, duration, audio loop, rain
 * amount and wetness. It also holds the terraform stages between which it may start, and an
 * optional asteroid event that runs with it.
 */
using UnityEngine;

namespace SpaceCraft;

[CreateAssetMenu(fileName = "MeteoEventData", menuName = "Planet Crafter/MeteoEventData", order = 0)]
public class MeteoEventData : ScriptableObject
{
	public EnvironmentVolumeVariables environmentVolume;

	[Header("Data")]
	[Tooltip("In seconds")]
	public float duration;

	public AudioClip meteoAudioLoop;

	[Header("Rain")]
	public int rainEmission;

	[Tooltip("From 0 to 1")]
	public float wetness;

	[Tooltip("Event can start after TerraformStage startvalue")]
	public TerraformStage startTerraformStage;

	[Tooltip("Event wont start after TerraformStage startvalue")]
	public TerraformStage stopTerraformStage;

	[Header("Asteroids")]
	public AsteroidEventData asteroidEventData;

	public TerraformStage GetMeteoStartTerraformStage()
	{
		return startTerraformStage;
	}

	public TerraformStage GetMeteoStopTerraformStage()
	{
		return stopTerraformStage;
	}
}
