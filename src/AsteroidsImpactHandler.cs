using System;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft;

/// <summary>
/// Builds what an asteroid leaves on landing: an optional body on the terrain plus scattered debris
/// and resource pickups, all under one container that is destroyed later.
/// </summary>
public class AsteroidsImpactHandler : MonoBehaviour
{
	private List<GameObject> debrisPool = new List<GameObject>();

	private int maxTotalDebris = 1200;

	private int spawnedResourcesDestroyMultiplier = 8;

	private float asteroidBodyTimeStay = 200f;

	private LayerMask ignoredLayerMasks;

	private string containerName = "RocksContainer";

	private void Start()
	{
		ignoredLayerMasks = ~LayerMask.GetMask(GameConfig.commonIgnoredLayers);
		// Lower performance levels shrink the debris cap used for recycling.
		maxTotalDebris = Performances.ReduceIntAccordingToLevel(maxTotalDebris, 20);
	}

	public void CreateImpact(Vector3 _impactPosition, Asteroid _asteroid)
	{
		GameObject gameObject = new GameObject(containerName);
		gameObject.transform.SetParent(base.gameObject.transform);
		// The container must outlive its children; resources last destroyTime × 8, so it lasts
		// destroyTime × 10, and never less than the body's 200 s. With destroyTime 30 that is
		// max(200, 300) = 300 s.
		float num = Mathf.Max(asteroidBodyTimeStay, _asteroid.GetDebrisDestroyTime() * (float)(spawnedResourcesDestroyMultiplier + 2));
		UnityEngine.Object.Destroy(gameObject, num);
		// Snaps to the terrain first so the body and debris both start from the ground surface.
		Vector3 _impactPosition2 = GetOnTerrainPositionIfUnder(_impactPosition);
		CreateBig(_impactPosition2, gameObject, _asteroid);
		CreateDebris(_impactPosition2, gameObject, _asteroid);
	}

	private void CreateBig(Vector3 _impactPosition, GameObject _container, Asteroid _asteroid)
	{
		if (_asteroid == null)
		{
			return;
		}
		if (!_asteroid.GetPlaceAsteroidBody())
		{
			return;
		}
		Vector3 vector = new Vector3(_impactPosition.x, _impactPosition.y + 15f, _impactPosition.z);
		Vector3 direction = Vector3.up * -1f;
		// The body is placed only if the ray from 15 up, reaching 25, first hits a Terrain;
		// landing on anything else leaves no body.
		if (Physics.Raycast(new Ray(vector, direction), out var hitInfo, 25f, ignoredLayerMasks) && hitInfo.collider.gameObject.GetComponent<Terrain>() != null)
		{
			GameObject original = _asteroid.GetAsteroidBody();
			GameObject gameObject = UnityEngine.Object.Instantiate(original);
			gameObject.transform.parent = _container.transform;
			gameObject.transform.position = hitInfo.point;
			gameObject.transform.rotation = _asteroid.GetAsteroidBody().transform.rotation;
			gameObject.SetActive(value: true);
			float num = 0.7f;
			gameObject.transform.localScale = new Vector3(num, num, num);
			// Sinks the body by scale/7 (0.1 at 0.7) so it sits partly in the ground.
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - num / 7f, gameObject.transform.position.z);
			UnityEngine.Object.Destroy(gameObject, asteroidBodyTimeStay);
		}
	}

	private void CreateDebris(Vector3 _impactPosition, GameObject _container, Asteroid _asteroid)
	{
		float num = 0.1f;
		float num2 = 0.1f;
		float num3 = 0.025f;
		int num4 = 5;
		float num5 = 1f;
		// Each debris spreads farther out: the scatter radius grows by 0.1 per piece, and also
		// after a missed raycast, while size shrinks by 0.025 per piece.
		for (int i = 0; i < _asteroid.GetDebrisNumber(); i++)
		{
			float num6 = _asteroid.GetDebrisSize() - num3 * (float)i;
			float num7 = -1f;
			Vector2 vector = UnityEngine.Random.insideUnitCircle * num;
			Vector3 vector2 = new Vector3(_impactPosition.x + vector.x, _impactPosition.y, _impactPosition.z + vector.y);
			Vector3 vector3 = new Vector3(vector2.x, vector2.y + 15f, vector2.z);
			Vector3 direction = Vector3.up * -1f;
			if (!Physics.Raycast(new Ray(vector3, direction), out var hitInfo, 5000f, ignoredLayerMasks))
			{
				num += num2;
				continue;
			}
			float numberOfResourceInDebris = _asteroid.GetNumberOfResourceInDebris();
			// The first six pieces (indices 0 to 5) are always rock; resources replace rocks for
			// later indices while i − 5 stays within the resource count, so a count of 3 gives
			// resources at i = 6, 7, 8.
			bool flag = _asteroid.GetAssociatedGroups() != null && _asteroid.GetAssociatedGroups().Count > 0 && i > num4;
			GameObject original = ((!((float)(i - num4) <= numberOfResourceInDebris) || !flag) ? _asteroid.GetDebrisObjects()[UnityEngine.Random.Range(0, _asteroid.GetDebrisObjects().Count)] : _asteroid.GetAssociatedGroups()[UnityEngine.Random.Range(0, _asteroid.GetAssociatedGroups().Count)].GetAssociatedGameObject());
			GameObject gameObject = null;
			Rigidbody rigidbody;
			if ((float)(i - num4) <= numberOfResourceInDebris && flag)
			{
				gameObject = UnityEngine.Object.Instantiate(original);
				if (gameObject.GetComponent<WorldObjectFromScene>() != null)
				{
					// Keeps the spawned resource as this prefab instead of letting it pick a
					// random variant.
					gameObject.GetComponent<WorldObjectFromScene>().SetDoNotRandomize();
				}
				CapsuleCollider componentInChildren = gameObject.GetComponentInChildren<CapsuleCollider>();
				if (componentInChildren != null)
				{
					componentInChildren.radius *= 0.75f;
				}
				// Resources always keep their prefab scale instead of shrinking with the debris
				// size.
				num6 = 1f;
				UnityEngine.Object.Destroy(gameObject, _asteroid.GetDebrisDestroyTime() * (float)spawnedResourcesDestroyMultiplier);
			}
			else
			{
				gameObject = CreateOrGetDebris(original);
				UnityEngine.Object.Destroy(gameObject, UnityEngine.Random.Range(_asteroid.GetDebrisDestroyTime() / 2f, _asteroid.GetDebrisDestroyTime() * 2f));
			}
			gameObject.transform.parent = _container.transform;
			gameObject.transform.position = hitInfo.point + Vector3.up * 0.2f;
			Rigidbody component = gameObject.GetComponent<Rigidbody>();
			rigidbody = ((!(component == null)) ? component : gameObject.AddComponent<Rigidbody>());
			rigidbody.mass = 200f;
			// The first five pieces are double-size, sunk 1 unit and left unpushed to form the
			// crater rim; later ones are blown out along the surface normal.
			if (i < num4)
			{
				num6 = _asteroid.GetDebrisSize() * 2f;
				num7 = 1f;
				rigidbody.drag = 1f;
				gameObject.transform.position = vector2;
			}
			else
			{
				rigidbody.drag = 0.5f;
				rigidbody.AddForce(hitInfo.normal * 1500f, ForceMode.Impulse);
			}
			ComponentDestroyAfterDelay component2 = gameObject.GetComponent<ComponentDestroyAfterDelay>();
			((component2 == null) ? gameObject.AddComponent<ComponentDestroyAfterDelay>() : component2).DestroyAfterDelay(20f, rigidbody);
			// num7 is −1 for pushed pieces, so they are lifted 1 unit rather than sunk.
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - num7, gameObject.transform.position.z);
			float num8 = UnityEngine.Random.value * 360f;
			Quaternion quaternion = Quaternion.Euler(0f, 0f, num8);
			Quaternion rotation = Quaternion.LookRotation(hitInfo.normal) * (quaternion * Quaternion.Euler(90f, 0f, 0f));
			gameObject.transform.rotation = rotation;
			gameObject.transform.localScale *= num6;
			// Only x is tested, so uniform scale is assumed; nothing ends up smaller than 1.
			if (gameObject.transform.localScale.x < num5)
			{
				gameObject.transform.localScale = new Vector3(num5, num5, num5);
			}
			num += num2;
		}
	}

	/// <summary>
	/// Past the cap, the oldest live piece is moved to the back of the pool and reused with its
	/// scale reset; a destroyed entry is dropped and a new instance is made instead.
	/// </summary>
	private GameObject CreateOrGetDebris(GameObject _toSpawnGameObject)
	{
		if (debrisPool.Count > maxTotalDebris)
		{
			GameObject gameObject = debrisPool[0];
			debrisPool.RemoveAt(0);
			if (gameObject != null)
			{
				debrisPool.Add(gameObject);
				gameObject.transform.localScale = Vector3.one;
				return gameObject;
			}
		}
		GameObject gameObject2 = UnityEngine.Object.Instantiate(_toSpawnGameObject);
		debrisPool.Add(gameObject2);
		return gameObject2;
	}

	private Vector3 GetOnTerrainPositionIfUnder(Vector3 _impactPosition)
	{
		Vector3 vector = new Vector3(_impactPosition.x, _impactPosition.y + 250f, _impactPosition.z);
		Vector3 direction = Vector3.up * -1f;
		// Casts from 250 above so terrain over the impact point is found too; only the first
		// Terrain hit counts.
		List<RaycastHit> list = new List<RaycastHit>(Physics.RaycastAll(new Ray(vector, direction), 5000f));
		float num = -2f;
		foreach (RaycastHit item in list)
		{
			if (item.collider.gameObject.GetComponent<Terrain>() != null)
			{
				float y = (_impactPosition - item.point).y;
				// Raises the point onto the terrain only when it is more than 2 units below it;
				// smaller gaps are left as they are.
				if (y < num)
				{
					return new Vector3(_impactPosition.x, item.point.y, _impactPosition.z);
				}
				return _impactPosition;
			}
		}
		return _impactPosition;
	}
}
