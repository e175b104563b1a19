using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// Depending of the terraformation stage value, this component will spawn
    /// terrain herbs around the player object, to give a sense of world evolution
    /// </summary>
    public class PlayerVegetationAround : MonoBehaviour
    {
        public bool isActive = false;
        public TerraformStage herbsStart;
        public TerraformStage herbsEnd;
        public List<GameObject> herbsGameObjects;
        public int poolSize;
        public int radius;
        [Range(0.1f, 5f)]
        public float minSize;
        [Range(0.1f, 5f)]
        public float maxSize;
        public float updateInterval;
        public float changeOnlyIfMoveMoreThan;

        List<GameObject> herbsSpawned = new List<GameObject>();

        bool firstUpdate;

        WorldUnitsHandler worldUnitsHandler;

        Vector3 previousPlacedPosition;

        GameObject poolContainer;

        void InitGameObjectsPool()
        {
            // The pool is built only once. Later calls return here.
            if (poolContainer != null)
            {
                return;
            }

            poolContainer = new GameObject("VegetationPool");

            // poolSize is replaced by the reduced count, so afterwards the field holds the number
            // actually built.
            poolSize = Performances.ReduceIntAccordingToLevel(poolSize, Performances.LowFPSLevel.low);

            for (int i = 0; i < poolSize; i++)
            {
                // Each slot picks a random prefab. herbsGameObjects must not be empty, and the
                // upper bound is exclusive.
                GameObject newVegetation = Instantiate(herbsGameObjects[Random.Range(0, herbsGameObjects.Count)], poolContainer.transform);
                herbsSpawned.Add(newVegetation);
            }
        }
        public void StartHerbsPlacement()
        {
            if (!isActive)
            {
                return;
            }
            // An interval of zero or less is replaced by 1 s, so the loop does not run every
            // frame.
            if (updateInterval <= 0f)
            {
                updateInterval = 1f;
            }
            // This makes the next placement pass scatter herbs over the whole disc instead of only
            // the edge ring.
            firstUpdate = true;

            worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
            StartCoroutine(UpdateHerbsPositions());
        }
        private System.Collections.IEnumerator UpdateHerbsPositions()
        {

            while (true)
            {
                if (worldUnitsHandler.IsWorldValuesAreBetweenStages(herbsStart, null))
                {
                    // The pool is only created once the herbsStart check passes, so no herbs exist
                    // before that.
                    InitGameObjectsPool();

                    // previousPlacedPosition starts at the zero vector. So the first placement
                    // needs the player more than changeOnlyIfMoveMoreThan from the origin.
                    if (Vector3.Distance(previousPlacedPosition, gameObject.transform.position) > changeOnlyIfMoveMoreThan)
                    {
                        previousPlacedPosition = gameObject.transform.position;
                        PlaceHerbs();
                    }
                }

                yield return new WaitForSeconds(updateInterval);
            }
        }

        void PlaceHerbs()
        {
            bool placeOnlyOnTerrainObject = true;
            // This is integer division. A radius of 40 gives a margin of 8, and any radius under 5
            // gives 0.
            int updateAreaAmount = radius / 5;
            // InverseLerp clamps the result to 0 to 1 between the herbsStart and herbsEnd stage
            // start values.
            float progressToEnd = Mathf.InverseLerp(herbsStart.GetStageStartValue(), herbsEnd.GetStageStartValue(), worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Terraformation).GetValue());

            // Just to avoid checking if the rotation and scale should be applied (tiny performance gain)
            if (progressToEnd < 0.2f)
            {
                // Below 0.2 progress, no herb is moved or rescaled.
                return;
            }

            foreach (GameObject herbsInPool in herbsSpawned)
            {
                // they don't check on the whole radius, only on the margin near the edge, so it does not try to place them all the time
                if (Vector3.Distance(herbsInPool.transform.position, transform.position) >= radius + updateAreaAmount)
                {
                    // Do not replace the ones around since no need

                    Vector2 randomOffset;

                    if (firstUpdate == true)
                    {
                        // The first pass fills the whole disc. Later passes use the ring from
                        // radius to radius plus margin, so new herbs appear at the edge.
                        randomOffset = (Random.insideUnitCircle * radius);
                    }
                    else
                    {
                        randomOffset = (Random.insideUnitCircle.normalized * (radius + Random.Range(0f, updateAreaAmount)));
                    }

                    Vector3 finalHerbPlacement = new Vector3(transform.position.x + randomOffset.x, transform.position.y, transform.position.z + randomOffset.y);

                    // The ray starts 30 above the player's height and is 50 long. So ground from
                    // 30 above to 20 below the player is found.
                    Vector3 origin = new Vector3(finalHerbPlacement.x, finalHerbPlacement.y + 30, finalHerbPlacement.z);

                    Vector3 direction = Vector3.up * -1;
                    RaycastHit hit;

                    if (Physics.Raycast(new Ray(origin, direction), out hit, 50f))
                    {

                        // Only Terrain colliders are accepted. On any other hit, the herb stays
                        // where it was.
                        if (!placeOnlyOnTerrainObject || hit.collider.gameObject.GetComponent<Terrain>() != null)
                        {

                            herbsInPool.transform.position = hit.point;

                            // Set random rotation of the object and random scale   

                            // rotation random in the set lookrotation, messy fix
                            float randomRotationAroundNormal = Random.value * 360;
                            Quaternion rotationAroundNormal = Quaternion.Euler(0, 0, randomRotationAroundNormal);
                            // LookRotation points z along the normal, and the 90 degree X turn
                            // lays the herb's up along it, with a random spin around it.
                            Quaternion finalRotation = Quaternion.LookRotation(hit.normal) * (rotationAroundNormal * Quaternion.Euler(90, 0, 0));
                            herbsInPool.transform.rotation = finalRotation;

                            // scale, it's set back to one for the futur placement
                            herbsInPool.transform.localScale = new Vector3(1, 1, 1);
                            // multiply with the maximum progress, the beginning will be small and the end will be big
                            herbsInPool.transform.localScale *= Random.Range(minSize * progressToEnd, maxSize * progressToEnd);
                        }
                    }
                }
            }

            // This is cleared only after a pass that got past the 0.2 progress check.
            firstUpdate = false;
        }
    }
}
