/*
 * Spawns temporary larvae on the ground around the player while terraformation is in a configured
 * stage range, and removes them when the player moves away. StartLarvaePlacement must be called to
 * begin: it caches handlers, creates a pool parent and starts a coroutine that ticks every
 * updateInterval seconds. Each tick spawns at most one larvae, chosen from larvaesToSpawn by
 * per-group chance, then destroys tracked larvae beyond twice the radius. Trigger zones can block
 * spawning or add groups to the pool while the player is inside them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace SpaceCraft
{
    public class PlayerLarvaeAround : MonoBehaviour
    {
        /// <summary>
        /// Shared by all instances and rebuilt on each start: every layer except those in
        /// commonIgnoredAndWater, used to filter the ground raycast.
        /// </summary>
        private static int ignoredLayerMasks;

        public bool isActive;

        private List<GameObject> larvaesSpawned = new List<GameObject>();

        private WorldUnitsHandler worldUnitsHandler;

        public TerraformStage larvaesStart;

        public TerraformStage larvaesEnd;

        public List<GroupDataItem> larvaesToSpawn;

        public int maxLarvaeToSpawn;

        public int radius;

        public float updateInterval;

        private GameObject poolContainer;

        private PlayerDirectEnvironment playerDirectEnvironment;

        /// <summary>
        /// A counter rather than a flag, so spawning stays off until the player has left every
        /// overlapping no-larvae zone.
        /// </summary>
        private int noLarvaeZoneEntered;

        private List<LarvaeZone> larvaeZonesEntered = new List<LarvaeZone>();
        public void StartLarvaePlacement()
        {
            if (isActive == false)
                return;
            // An interval of zero or less falls back to one second.
            if (updateInterval <= 0)
                updateInterval = 1.0f;
            ignoredLayerMasks = ~(LayerMask.GetMask(GameConfig.commonIgnoredAndWater));
            worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
            playerDirectEnvironment = GetComponent<PlayerDirectEnvironment>();
            poolContainer = new GameObject("LarvaePool");
            StartCoroutine(TryToSpawnLarvae());
        }
        IEnumerator TryToSpawnLarvae()
        {
            while (true)
            {
                if (noLarvaeZoneEntered <= 0 && worldUnitsHandler.IsWorldValuesAreBetweenStages(larvaesStart) && playerDirectEnvironment.GetIsInLivable() == false)
                {
                    var _terraValue = worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Terraformation).GetValue();
                    // InverseLerp clamps to 0..1, so the target count grows from 0 at the start
                    // stage to maxLarvaeToSpawn at the end stage: start 100, end 300,
                    // terraformation 200 and max 20 give alpha 0.5, and spawning continues while
                    // fewer than 10 exist.
                    var _larvaeAlpha = Mathf.InverseLerp(larvaesStart.GetStageStartValue(), larvaesEnd.GetStageStartValue(), _terraValue);
                    if (larvaesSpawned.Count < maxLarvaeToSpawn * _larvaeAlpha)
                    {
                        PlaceLarvae();
                    }
                    // Cleanup runs only under the same conditions, so larvae left behind while in
                    // a livable place or a no-larvae zone stay until those end.
                    CleanFarAwayLarvae();
                }
                yield return new WaitForSeconds(updateInterval);
            }
        }
        void PlaceLarvae()
        {
            int _larvaeTrySpawnCounter = 200;
            // Works on a copy so groups can be dropped without changing the shared pool.
            var _copiedLarvaesList = new List<GroupDataItem>(larvaesToSpawn);
            for (int i = 0; i < _larvaeTrySpawnCounter; i++)
            {
                if (_copiedLarvaesList.Count < 1)
                    break;
                int _randomIndex = Random.Range(0, _copiedLarvaesList.Count);
                var _larvaeToSpawn = _copiedLarvaesList[_randomIndex];
                // The roll is an integer from 0 to 99, so a chance of 100 always passes and a
                // chance of 30 passes on 31 of 100 rolls.
                if (_larvaeToSpawn.chanceToSpawn >= Random.Range(0, 100))
                {
                    SpawnSpecificLarvae(_larvaeToSpawn);
                    return;
                }
                // A failed group is dropped, so each group is tried at most once per call.
                _copiedLarvaesList.RemoveAt(_randomIndex);
            }
        }

        void CleanFarAwayLarvae()
        {
            // Iterates backwards so RemoveAt doesn't shift entries not yet visited.
            for (int i = larvaesSpawned.Count - 1; i > -1; i--)
            {
                var _larvae = larvaesSpawned[i];
                if (_larvae == null)
                {
                    larvaesSpawned.RemoveAt(i);
                    continue;
                }
                var _distanceFromPlayer = Vector3.Distance(transform.position, _larvae.transform.position);
                // Twice the spawn radius, so newly placed larvae aren't removed at once.
                if (_distanceFromPlayer > radius * 2)
                {
                    var _worldObj = _larvae.GetComponentInChildren<WorldObjectAssociated>();
                    if (_worldObj != null)
                    {
                        WorldObjectsHandler.DestroyWorldObject(_worldObj.GetWorldObject());
                        larvaesSpawned.RemoveAt(i);
                        Destroy(_larvae);
                    }
                }
            }
        }
        void SpawnSpecificLarvae(GroupDataItem _larvaeGroupData)
        {
            Vector2 randomPosition = Random.insideUnitCircle * Random.Range(1, radius);
            Vector3 spawnPosition = new Vector3(transform.position.x + randomPosition.x, transform.position.y, transform.position.z + randomPosition.y);
            // The ray starts 6 units above and travels 10 down, so it only finds ground from 6
            // above to 4 below the player.
            Vector3 raycastOrigin = new Vector3(spawnPosition.x, spawnPosition.y + 6.0F, spawnPosition.z);
            var raycastDirection = Vector3.up * -1;
            if (Physics.Raycast(new Ray(raycastOrigin, raycastDirection), out var _hit, 10, ignoredLayerMasks))
            {
                //prevent hitting player/creature collider
                var _hittedGameObject = _hit.collider.gameObject;
                if (_hittedGameObject == gameObject)
                    return;
                var _spawnedLarvae = WorldObjectsHandler.CreateAndInstantiateWorldObject(GroupsHandler.GetGroupViaId(_larvaeGroupData.id), _hit.point, Quaternion.identity);
                //create pool and located it there
                _spawnedLarvae.transform.SetParent(poolContainer.transform);
                larvaesSpawned.Add(_spawnedLarvae);
                _spawnedLarvae.GetComponentInChildren<WorldObjectAssociated>().GetWorldObject().SetDontSaveMe(true);
                // Generate a random rotation only around the normal
                float randomRotationAngle = Random.value * 360.0F; // Random angle in degrees
                Quaternion randomAroundNormalRotation = Quaternion.Euler(0, 0, randomRotationAngle);
                // Calculate the rotation to match the normal of the hit point but keep Y-axis aligned with the normal
                Quaternion normalAlignedRotation = Quaternion.LookRotation(_hit.normal) * randomAroundNormalRotation * Quaternion.Euler(90, 0, 0);
                // Apply the final rotation to the spawned tile
                _spawnedLarvae.transform.rotation = normalAlignedRotation;
                _spawnedLarvae.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        private void OnTriggerEnter(Collider other)
        {
            // Zones are only counted while the world is in the end stage; exits are only
            // counted for zones whose entry was counted.
            if (worldUnitsHandler.IsWorldValuesAreBetweenStages(larvaesEnd))
            {
                var _larvaeAroundZone = other.gameObject.GetComponent<LarvaeZone>();
                if (_larvaeAroundZone != null)
                {
                    larvaeZonesEntered.Add(_larvaeAroundZone);
                    if (_larvaeAroundZone.GetNoLarvaeZone())
                    {
                        noLarvaeZoneEntered++;
                    }
                    // Groups are appended even if already present, so a group offered by several
                    // zones is more likely to be picked.
                    foreach (var _groupToAdd in _larvaeAroundZone.GetLarvaesToAddToPool())
                    {
                        larvaesToSpawn.Add(_groupToAdd);
                    }
                }
            }
        }

        private void OnTriggerExit(Collider other)
        {
            var _larvaeAroundZone = other.gameObject.GetComponent<LarvaeZone>();
            if (_larvaeAroundZone != null && larvaeZonesEntered.Remove(_larvaeAroundZone))
            {

                if (_larvaeAroundZone.GetNoLarvaeZone())
                {
                    noLarvaeZoneEntered--;
                }
                foreach (var _groupToRemove in _larvaeAroundZone.GetLarvaesToAddToPool())
                {
                    if (larvaesToSpawn.Contains(_groupToRemove))
                    {
                        // Remove drops one occurrence only, so a copy added by another zone the
                        // player is still in stays.
                        larvaesToSpawn.Remove(_groupToRemove);
                    }
                }

            }
        }
    }
}
