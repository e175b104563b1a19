/*
 * Spawns asteroids for each registered asteroid event on a half-second polling coroutine.
 * InitAsteroidsHandler must run first: it gathers spawn boxes and landing areas from the scene's
 * AsteroidZones, then starts the loop. An event whose interval has passed gets one spawn attempt.
 * The asteroid launches from the spawn box nearest the player and aims at a random allowed point
 * near the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft;

public class AsteroidsHandler : MonoBehaviour
{
	private List<AsteroidEventData> allAsteroidsEvents = new List<AsteroidEventData>();

	private float spawnCheckEvery = 0.5f;

	private List<Collider> spawnBoxes;

	private List<Collider> authorizedPlaces;

	/// <summary>
	/// A zone with both flags set goes into both lists. Zones are gathered only here, so zones that
	/// appear later are not used.
	/// </summary>
	public void InitAsteroidsHandler()
	{
		spawnBoxes = new List<Collider>();
		authorizedPlaces = new List<Collider>();
		foreach (AsteroidZone asteroidZone in UnityEngine.Object.FindObjectsOfType<AsteroidZone>())
		{
			if (asteroidZone.GetIsSpawnBox())
			{
				spawnBoxes.Add(asteroidZone.GetComponent<Collider>());
			}
			if (asteroidZone.GetIsAuthorizedPlace())
			{
				authorizedPlaces.Add(asteroidZone.GetComponent<Collider>());
			}
		}
		StartCoroutine(SpawningRoutine(spawnCheckEvery));
	}

	private IEnumerator SpawningRoutine(float timeRepeat)
	{
		while (true)
		{
			foreach (AsteroidEventData asteroidEvent in allAsteroidsEvents)
			{
				// Example: with spawnOneEvery at 3 and a last time of 10, a spawn is tried on the
				// first tick after time 13. Because ticks come every 0.5 s, the real gap can run
				// up to half a second longer.
				if (asteroidEvent.GetLastTimeSentOne() < Time.time - asteroidEvent.spawnOneEvery)
				{
					asteroidEvent.SetLastTimeSentOne(Time.time);
					SpawnAsteroid(asteroidEvent);
				}
			}
			yield return new WaitForSeconds(timeRepeat);
		}
	}

	public void AddAsteroidEvent(AsteroidEventData _asteroidEvent)
	{
		if (!(_asteroidEvent == null))
		{
			// Stamping the current time makes the first spawn wait a full interval instead of
			// firing on the next tick.
			_asteroidEvent.SetLastTimeSentOne(Time.time);
			allAsteroidsEvents.Add(_asteroidEvent);
		}
	}

	public void RemoveAsteroidEvent(AsteroidEventData _asteroidEvent)
	{
		if (!(_asteroidEvent == null) && allAsteroidsEvents.Contains(_asteroidEvent))
		{
			allAsteroidsEvents.Remove(_asteroidEvent);
		}
	}

	private void SpawnAsteroid(AsteroidEventData _asteroidEvent)
	{
		if (_asteroidEvent.GetExistingAsteroidsCount() >= _asteroidEvent.GetMaxAsteroidsSimultaneous())
		{
			return;
		}
		if (_asteroidEvent.GetTotalAsteroidsCount() >= _asteroidEvent.GetMaxAsteroidsTotal())
		{
			return;
		}
		Vector3 position = Managers.GetManager<PlayersManager>().GetActivePlayerController().gameObject.transform.position;
		Collider nearestSpawnBox = spawnBoxes[0];
		foreach (Collider spawnBox in spawnBoxes)
		{
			if (Vector3.Distance(spawnBox.transform.position, position) < Vector3.Distance(nearestSpawnBox.transform.position, position))
			{
				nearestSpawnBox = spawnBox;
			}
		}
		// Up to 50 random targets are tried. If none falls inside a landing area, nothing spawns
		// and neither counter changes.
		int maxTargetAttempts = 50;
		for (int i = 0; i < maxTargetAttempts; i++)
		{
			Vector2 randomOffset = UnityEngine.Random.insideUnitCircle * (float)_asteroidEvent.distanceFromPlayer;
			// The offset moves the target only in the horizontal plane, so the target keeps the
			// player's height.
			Vector3 targetPosition = new Vector3(position.x + randomOffset.x, position.y, position.z + randomOffset.y);
			if (IsInAuthorizedBounds(targetPosition))
			{
				// The asteroid starts at a random point inside the nearest box's bounds and is
				// then turned to face the target.
				GameObject asteroid = UnityEngine.Object.Instantiate(_asteroidEvent.asteroidGameObject, BoundsHelper.RandomPointInBounds(nearestSpawnBox.bounds), Quaternion.identity, base.gameObject.transform);
				asteroid.transform.LookAt(targetPosition);
				asteroid.GetComponent<Asteroid>().SetLinkedAsteroidEvent(_asteroidEvent);
				_asteroidEvent.ChangeExistingAsteroidsCount(1);
				_asteroidEvent.ChangeTotalAsteroidsCount(1);
				break;
			}
		}
	}

	private bool IsInAuthorizedBounds(Vector3 _position)
	{
		foreach (Collider authorizedPlace in authorizedPlaces)
		{
			if (authorizedPlace.bounds.Contains(_position))
			{
				return true;
			}
		}
		return false;
	}
}
