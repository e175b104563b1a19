/*
 * Marks an object with a collider as an asteroid spawn box, a permitted landing area, or both. The
 * two flags are read through their getters.
 */
using UnityEngine;

namespace SpaceCraft;

[RequireComponent(typeof(Collider))]
public class AsteroidZone : MonoBehaviour
{
	[Tooltip("Spawn box is a place from where asteroids will spawn")]
	public bool isSpawnBow;

	[Tooltip("Authorized place is a place where the asteroids are allowed to land")]
	public bool isAuthorizedPlace;

	public bool GetIsSpawnBox()
	{
		return isSpawnBow;
	}

	public bool GetIsAuthorizedPlace()
	{
		return isAuthorizedPlace;
	}
}
