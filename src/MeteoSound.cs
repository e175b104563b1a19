/*
 * Controls the weather audio loop's volume and pitch. On the first Init, the source's current
 * volume is saved as the maximum and the source is muted. Volume then follows the blend value.
 * Sheltered places and places where it should not rain lower both volume and pitch.
 */
using UnityEngine;

namespace SpaceCraft;

public class MeteoSound : MonoBehaviour
{
	public AudioSource meteoAudioSource;

	private float audioSourceVolumeAtStart;

	private float maxVolume;

	private bool isInLivable;

	private bool isWhereItShouldNotRain;

	private float soundReductionIfInside = 30f;

	private float lastKnownLerpValue;

	private bool isInited;

	private void Init()
	{
		if (!isInited)
		{
			audioSourceVolumeAtStart = meteoAudioSource.volume;
			meteoAudioSource.volume = 0f;
			maxVolume = audioSourceVolumeAtStart;
			isInited = true;
		}
	}

	public void SetMeteoLerpValue(float _meteoLerpValue)
	{
		lastKnownLerpValue = _meteoLerpValue;
		if (isInLivable || isWhereItShouldNotRain)
		{
			// Example: with a start volume of 0.8, sheltered audio peaks at 0.8 − 0.24 = 0.56 and
			// plays at pitch 0.7.
			maxVolume = audioSourceVolumeAtStart - audioSourceVolumeAtStart * soundReductionIfInside / 100f;
			meteoAudioSource.pitch = 0.7f;
		}
		else
		{
			maxVolume = audioSourceVolumeAtStart;
			meteoAudioSource.pitch = 1f;
		}
		meteoAudioSource.volume = Mathf.Lerp(0f, maxVolume, _meteoLerpValue);
	}

	public void StartMeteoAudio(MeteoEventData _selectedDataMeteoEvent)
	{
		if (_selectedDataMeteoEvent.meteoAudioLoop != null)
		{
			meteoAudioSource.clip = _selectedDataMeteoEvent.meteoAudioLoop;
			meteoAudioSource.Play();
		}
	}

	public void StopMeteoAudio()
	{
		meteoAudioSource.Stop();
	}

	public void IsInLivable(bool _isInLivable)
	{
		Init();
		isInLivable = _isInLivable;
		// Reapplying the last blend value updates the volume at once. The no-rain flag, by
		// contrast, takes effect only on the next SetMeteoLerpValue call.
		SetMeteoLerpValue(lastKnownLerpValue);
	}

	public void IsWhereItShouldNotRain(bool _isWhereItShouldNotRain)
	{
		isWhereItShouldNotRain = _isWhereItShouldNotRain;
	}
}
