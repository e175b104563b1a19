/*
 * Builds what an asteroid leaves behind on impact. CreateImpact makes a timed container and drops
 * the impact point onto terrain when the point lies more than 2 units below it. It then places an
 * optional large asteroid body and a spray of debris. Everything is parented to the container, so
 * it goes when the container is destroyed, if not earlier. Plain debris is recycled through a
 * capped pool, while resource pieces taken from the asteroid's associated groups are instantiated
 * fresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft;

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
		// The mask is inverted, so the raycasts below hit every layer except the common ignored
		// ones.
		ignoredLayerMasks = ~LayerMask.GetMask(GameConfig.commonIgnoredLayers);
		maxTotalDebris = Performances.ReduceIntAccordingToLevel(maxTotalDebris, Performances.LowFPSLevel.medium);
	}

	public void CreateImpact(Vector3 _impactPosition, Asteroid _asteroid)
	{
		GameObject container = new GameObject(containerName);
		container.transform.SetParent(base.gameObject.transform);
		// Example: with a debris destroy time of 30, the container lives max(200, 30 × 10) = 300
		// s. That is longer than a resource piece's 30 × 8 = 240 s and a plain piece's longest 30
		// × 2 = 60 s.
		float containerLifetime = Mathf.Max(asteroidBodyTimeStay, _asteroid.GetDebrisDestroyTime() * (float)(spawnedResourcesDestroyMultiplier + 2));
		UnityEngine.Object.Destroy(container, containerLifetime);
		Vector3 groundedImpactPosition = GetOnTerrainPositionIfUnder(_impactPosition);
		CreateBig(groundedImpactPosition, container, _asteroid);
		CreateDebris(groundedImpactPosition, container, _asteroid);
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
		// The ray starts 15 units above the point and reaches 25, so it covers 10 units below it.
		// The body is placed only if the hit object is a Terrain.
		Vector3 rayOrigin = new Vector3(_impactPosition.x, _impactPosition.y + 15f, _impactPosition.z);
		Vector3 direction = Vector3.up * -1f;
		if (Physics.Raycast(new Ray(rayOrigin, direction), out var hitInfo, 25f, ignoredLayerMasks) && hitInfo.collider.gameObject.GetComponent<Terrain>() != null)
		{
			GameObject asteroidBody = UnityEngine.Object.Instantiate(_asteroid.GetAsteroidBody());
			asteroidBody.transform.parent = _container.transform;
			asteroidBody.transform.position = hitInfo.point;
			asteroidBody.transform.rotation = _asteroid.GetAsteroidBody().transform.rotation;
			asteroidBody.SetActive(value: true);
			float bodyScale = 0.7f;
			asteroidBody.transform.localScale = new Vector3(bodyScale, bodyScale, bodyScale);
			// The body is lowered by 0.7 / 7 = 0.1 units so it sits slightly into the ground.
			asteroidBody.transform.position = new Vector3(asteroidBody.transform.position.x, asteroidBody.transform.position.y - bodyScale / 7f, asteroidBody.transform.position.z);
			UnityEngine.Object.Destroy(asteroidBody, asteroidBodyTimeStay);
		}
	}

	private void CreateDebris(Vector3 _impactPosition, GameObject _container, Asteroid _asteroid)
	{
		// scatterRadius grows by 0.1 for every piece, including pieces whose ray misses, so later
		// pieces land farther out. Piece 0 lands within 0.1 and piece 9 within 1.0.
		float scatterRadius = 0.1f;
		float scatterRadiusStep = 0.1f;
		float sizeDecreasePerPiece = 0.025f;
		int rimPieceCount = 5;
		float minScale = 1f;
		for (int i = 0; i < _asteroid.GetDebrisNumber(); i++)
		{
			// Sizes shrink by 0.025 per index, so with a debris size of 2, piece 10 gets 1.75. The
			// final clamp keeps the resulting local scale at 1 or more.
			float pieceScale = _asteroid.GetDebrisSize() - sizeDecreasePerPiece * (float)i;
			float sinkDepth = -1f;
			Vector2 scatterOffset = UnityEngine.Random.insideUnitCircle * scatterRadius;
			Vector3 scatterPoint = new Vector3(_impactPosition.x + scatterOffset.x, _impactPosition.y, _impactPosition.z + scatterOffset.y);
			Vector3 rayOrigin = new Vector3(scatterPoint.x, scatterPoint.y + 15f, scatterPoint.z);
			Vector3 direction = Vector3.up * -1f;
			// A missed ray skips the piece entirely, so fewer pieces than GetDebrisNumber may
			// appear.
			if (!Physics.Raycast(new Ray(rayOrigin, direction), out var hitInfo, 5000f, ignoredLayerMasks))
			{
				scatterRadius += scatterRadiusStep;
				continue;
			}
			float numberOfResourceInDebris = _asteroid.GetNumberOfResourceInDebris();
			// Pieces 0 to 5 can never be resources. Example: with 3 resources per debris, indices
			// 6, 7 and 8 become resources (i − 5 runs from 1 to 3), and all other pieces use
			// random debris prefabs.
			bool canSpawnResource = _asteroid.GetAssociatedGroups() != null && _asteroid.GetAssociatedGroups().Count > 0 && i > rimPieceCount;
			GameObject original = ((!((float)(i - rimPieceCount) <= numberOfResourceInDebris) || !canSpawnResource) ? _asteroid.GetDebrisObjects()[UnityEngine.Random.Range(0, _asteroid.GetDebrisObjects().Count)] : _asteroid.GetAssociatedGroups()[UnityEngine.Random.Range(0, _asteroid.GetAssociatedGroups().Count)].GetAssociatedGameObject());
			GameObject debris = null;
			Rigidbody rigidbody;
			if ((float)(i - rimPieceCount) <= numberOfResourceInDebris && canSpawnResource)
			{
				debris = UnityEngine.Object.Instantiate(original);
				if (debris.GetComponent<WorldObjectFromScene>() != null)
				{
					debris.GetComponent<WorldObjectFromScene>().SetDoNotRandomize();
				}
				CapsuleCollider capsuleCollider = debris.GetComponentInChildren<CapsuleCollider>();
				if (capsuleCollider != null)
				{
					capsuleCollider.radius *= 0.75f;
				}
				// Resource pieces keep their prefab scale because the multiplier is reset to 1.
				// Their capsule radius shrinks to 75 percent.
				pieceScale = 1f;
				UnityEngine.Object.Destroy(debris, _asteroid.GetDebrisDestroyTime() * (float)spawnedResourcesDestroyMultiplier);
			}
			else
			{
				// This object may be reused from the pool. Its destroy timer is random, between
				// half and double the debris destroy time.
				debris = CreateOrGetDebris(original);
				UnityEngine.Object.Destroy(debris, UnityEngine.Random.Range(_asteroid.GetDebrisDestroyTime() / 2f, _asteroid.GetDebrisDestroyTime() * 2f));
			}
			debris.transform.parent = _container.transform;
			debris.transform.position = hitInfo.point + Vector3.up * 0.2f;
			Rigidbody existingRigidbody = debris.GetComponent<Rigidbody>();
			rigidbody = ((!(existingRigidbody == null)) ? existingRigidbody : debris.AddComponent<Rigidbody>());
			rigidbody.mass = 200f;
			// The first five pieces form a rim. They get double size and higher drag, stay at the
			// scatter point with no push, and are sunk one unit.
			if (i < rimPieceCount)
			{
				pieceScale = _asteroid.GetDebrisSize() * 2f;
				sinkDepth = 1f;
				rigidbody.drag = 1f;
				debris.transform.position = scatterPoint;
			}
			else
			{
				rigidbody.drag = 0.5f;
				// All other pieces start 0.2 units above the hit and get an impulse along the
				// surface normal.
				rigidbody.AddForce(hitInfo.normal * 1500f, ForceMode.Impulse);
			}
			// An existing delay component is reused, so a pooled object never carries two. The
			// component gets a 20 s delay and the rigidbody.
			ComponentDestroyAfterDelay existingDestroyer = debris.GetComponent<ComponentDestroyAfterDelay>();
			((existingDestroyer == null) ? debris.AddComponent<ComponentDestroyAfterDelay>() : existingDestroyer).DestroyAfterDelay(20f, rigidbody);
			// sinkDepth is −1 for pushed pieces, so they are lifted 1 unit rather than sunk.
			debris.transform.position = new Vector3(debris.transform.position.x, debris.transform.position.y - sinkDepth, debris.transform.position.z);
			float randomSpinAngle = UnityEngine.Random.value * 360f;
			Quaternion randomSpin = Quaternion.Euler(0f, 0f, randomSpinAngle);
			// The piece faces along the surface normal, tipped 90° about X and given a random spin
			// around the normal.
			debris.transform.rotation = Quaternion.LookRotation(hitInfo.normal) * (randomSpin * Quaternion.Euler(90f, 0f, 0f));
			// This multiplies the current local scale, which is the prefab scale for new objects
			// and one for reused pool entries.
			debris.transform.localScale *= pieceScale;
			if (debris.transform.localScale.x < minScale)
			{
				debris.transform.localScale = new Vector3(minScale, minScale, minScale);
			}
			scatterRadius += scatterRadiusStep;
		}
	}

	private GameObject CreateOrGetDebris(GameObject _toSpawnGameObject)
	{
		// Once the pool holds more than maxTotalDebris objects, the oldest entry moves to the back
		// and is returned, whatever prefab it came from. If that entry is already destroyed, it is
		// dropped and a new instance is made in its place.
		if (debrisPool.Count > maxTotalDebris)
		{
			GameObject pooledDebris = debrisPool[0];
			debrisPool.RemoveAt(0);
			if (pooledDebris != null)
			{
				debrisPool.Add(pooledDebris);
				pooledDebris.transform.localScale = Vector3.one;
				return pooledDebris;
			}
		}
		GameObject newDebris = UnityEngine.Object.Instantiate(_toSpawnGameObject);
		debrisPool.Add(newDebris);
		return newDebris;
	}

	private Vector3 GetOnTerrainPositionIfUnder(Vector3 _impactPosition)
	{
		Vector3 rayOrigin = new Vector3(_impactPosition.x, _impactPosition.y + 250f, _impactPosition.z);
		Vector3 direction = Vector3.up * -1f;
		// The ray starts 250 units above the point and casts 5000 down, collecting every hit. Only
		// the first Terrain hit in the returned array is checked.
		List<RaycastHit> hits = new List<RaycastHit>(Physics.RaycastAll(new Ray(rayOrigin, direction), 5000f));
		float minHeightAboveTerrain = -2f;
		foreach (RaycastHit item in hits)
		{
			if (item.collider.gameObject.GetComponent<Terrain>() != null)
			{
				// Example: an impact at y 10 over terrain at y 15 gives −5, which is below −2, so
				// the point is raised to 15. An impact at y 14 gives −1 and stays where it is.
				float heightAboveTerrain = (_impactPosition - item.point).y;
				if (heightAboveTerrain < minHeightAboveTerrain)
				{
					return new Vector3(_impactPosition.x, item.point.y, _impactPosition.z);
				}
				return _impactPosition;
			}
		}
		return _impactPosition;
	}
}
