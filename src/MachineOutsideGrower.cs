using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// MachineOutsideGrower extends MachineGrowerBase, and is responsible of the growing process of a serie of gameobject that could be grabbed after the process of growing
    /// 
    /// Used to spawn tress, for example, that will be harvested / collected by a machine after the growing process
    /// 
    /// In a way, this class is a child of multiple MachineGrowers
    /// </summary>
    public class MachineOutsideGrower : MachineGrowerBase
    {
        /// <summary>
        /// If set, the spawned objects are tilted to the surface normal; otherwise they stay
        /// upright.
        /// </summary>
        public bool alignWithNormal = true;
        /// <summary>
        /// Sinks each spawned object by this much below the hit point so it does not float above
        /// the ground.
        /// </summary>
        public float downValue = 0.1f;
        /// <summary>
        /// If set, spawNumber is reduced by the performance level in Start.
        /// </summary>
        public bool perfSpawnedObjects = true;

        //Number of entries from the inventory, used to build the grown object
        public int spawNumber;

        //In the inventory we have multiple entries, 
        //We will instantiate n gameobject from the inventory, but also other of these inventory types
        public List<GameObject> thingsToGrow;

        public float growSpeed;
        public float updateInterval;
        public float radius;
        public float growSize;
        public GameObject grownThingsContainer;

        public bool spawnOnWater;
        public bool spawnOnTerrain;
        public GameObject spawnOnThis;

        public bool canRecolt;
        /// <summary>
        /// Growth percent from which the spawned objects become grabbable.
        /// </summary>
        public int canGrabAtXPercent;

        private List<GameObject> instantiatedGameObjects = new List<GameObject>();
        private WorldObject worldObjectGrower;
        private Inventory inventory;
        private bool hasEnergy;
        private float minGrowth;
        private MachineOutsideGrowerSpecificRadius machineOutsideGrowerSpecificRadius;

        private void Start()
        {
            // Build previews must not spawn or grow anything, so the component removes itself.
            if (GetComponentInParent<ConstructibleGhost>() != null || GetComponent<ConstructibleGhost>() != null)
            {
                this.enabled = false;
                Destroy(this);
                return;
            }

            if (perfSpawnedObjects)
            {
                spawNumber = Performances.ReduceIntAccordingToLevel(spawNumber, Performances.LowFPSLevel.medium);
            }

            machineOutsideGrowerSpecificRadius = GetComponent<MachineOutsideGrowerSpecificRadius>();
            // Growth is ten times faster when run in the editor.
            if(Application.isEditor)
            {
                growSpeed *= 10f;
            }
        }

        /// <summary>
        /// Used when initing MachinesDescriber.cs on a load of new savegame
        /// If the seve file was saved with a grown object : we init then the random at launch
        /// </summary>
        /// <param name="_worldObject"></param>
        public void SetWorldObjectForGrower(WorldObject _worldObject)
        {
            worldObjectGrower = _worldObject;
            // Delayed so the inventory and the scene around the machine exist before objects are
            // spawned and raycast.
            Invoke(nameof(LaunchGrowingProcess), 3f);
        }

        /// <summary>
        /// Get the inventory that will serve the base of the spawn process for this machine grower
        /// </summary>
        /// <param name="_inventory"></param>
        public void SetGrowerInventory(Inventory _inventory)
        {
            inventory = _inventory;
            inventory.inventoryContentModified += OnInventoryModified;
            if(inventory.GetInsideWorldObjects().Count > 0)
            {
                AddWorldObjectFromInventoryToThingsToGrow();
                LaunchGrowingProcess();
            }
        }

        /// <summary>
        /// Execute each time the inventory is modified
        /// </summary>
        /// <param name="_worldObjectModified"></param>
        /// <param name="_added"></param>
        private void OnInventoryModified(WorldObject _worldObjectModified, bool _added)
        {
            if(_added == false)
            {
                // Removal is handled before re-adding, but
                // AddWorldObjectFromInventoryToThingsToGrow adds every stored item again, so
                // entries accumulate in thingsToGrow.
                RemoveWorldObjectFromInventoryToThingsToGrow(_worldObjectModified);
            }

            if (inventory.GetInsideWorldObjects().Count > 0)
            {
                AddWorldObjectFromInventoryToThingsToGrow();
                LaunchGrowingProcess();
                this.enabled = true;
            }
            else
            {
                // With an empty inventory all spawned objects are destroyed and growth goes back
                // to 0.
                instantiatedGameObjects.Clear();
                GameObjects.DestroyAllChildren(grownThingsContainer, false);
                worldObjectGrower.SetGrowth(0);
            }
        }

        /// <summary>
        /// Destroy and spawn all the gameobject, at a reduced scale, but randomly
        /// Grab all the worlObjectGrower from the inventory to add them to gameObject ready to spawn
        /// This method is executed when the value inside the inventory do change
        /// </summary>
        private void LaunchGrowingProcess()
        {
            // Every launch respawns everything at the current stored growth; earlier objects are
            // not kept.
            GameObjects.DestroyAllChildren(grownThingsContainer, false);
            instantiatedGameObjects.Clear();

            if(thingsToGrow.Count <= 0)
            {
                return;
            }

            // Each pick is random, so a type listed several times in thingsToGrow is spawned more
            // often. A failed placement spawns nothing, so fewer than spawNumber objects may
            // appear.
            for (int i = 0; i < spawNumber; i++)
            {
                GameObject gameObjectToSpawn = thingsToGrow[Random.Range(0, thingsToGrow.Count)];
                InstantiateAtRandomPosition(gameObjectToSpawn, true);
            }

            // Lower bound so the coroutine never runs with a zero or very small wait.
            if(updateInterval <= 0.1f)
            {
                updateInterval = 0.1f;
            }

            // Stops every coroutine on this component, so only one growth loop runs at a time.
            StopAllCoroutines();
            StartCoroutine(UpdateGrowing(updateInterval));
        }
        
        /// <summary>
        /// Execute each time a world object is added or removed (it's only added) to the machine outside grower
        /// </summary>
        private void AddWorldObjectFromInventoryToThingsToGrow()
        {
            foreach(WorldObject worldObjectFromInventory in inventory.GetInsideWorldObjects())
            {
                GroupItem groupItem = ((GroupItem)worldObjectFromInventory.GetGroup()).GetGrowableGroup();
                if (groupItem != null)
                {
                    thingsToGrow.Add(groupItem.GetAssociatedGameObject());
                }
            }
        }

        private void RemoveWorldObjectFromInventoryToThingsToGrow(WorldObject _worldObjectModified)
        {
            // Expects the item's group to have a growable group; Remove takes out only one
            // matching entry.
            GameObject gameObjectToRemove = ((GroupItem)_worldObjectModified.GetGroup()).GetGrowableGroup().GetAssociatedGameObject();
            if(thingsToGrow.Contains(gameObjectToRemove))
            {
                thingsToGrow.Remove(gameObjectToRemove);
            }
        }

        /// <summary>
        /// Instanciate all the gameobject passed into reference with the inventory
        /// </summary>
        private void InstantiateAtRandomPosition(GameObject _objectToInstantiate, bool _fromInit)
        {
            // Raycasts ignore the common ignored layers.
            int layerMask = ~LayerMask.GetMask(GameConfig.commonIgnoredLayers);

            float radiusToApply = radius;
            if(machineOutsideGrowerSpecificRadius != null)
            {
                // The radius override is keyed by the object's first index in thingsToGrow, so
                // duplicate entries share the first index's radius.
                int indexFromObject = thingsToGrow.IndexOf(_objectToInstantiate);
                // A returned radius of 0 means no override, so an override can never be set to
                // exactly 0.
                if (machineOutsideGrowerSpecificRadius.GetRadiusForObject(indexFromObject) != 0)
                {
                    radiusToApply = machineOutsideGrowerSpecificRadius.GetRadiusForObject(indexFromObject);
                }
            }

            Vector2 randomCircle = Random.insideUnitCircle * radiusToApply;
            Vector3 position = new Vector3(
                gameObject.transform.position.x + randomCircle.x,
                gameObject.transform.position.y,
                gameObject.transform.position.z + randomCircle.y
                );
            // Cast from 5 above the machine height, straight down up to 50, so the ground must lie
            // within 45 below the machine.
            Vector3 raycastPoint = new Vector3(position.x, position.y + 5, position.z);
            Vector3 raycastDirection = Vector3.up * -1;
            
            if (Physics.Raycast(new Ray(raycastPoint, raycastDirection), out RaycastHit hit, 50, layerMask))
            {
                bool spawnAllowed = false;

                if(spawnOnTerrain && hit.collider.gameObject.GetComponent<Terrain>() != null)
                {
                    spawnAllowed = true;
                }

                if(spawnOnWater && hit.collider.gameObject.layer == LayerMask.NameToLayer(GameConfig.layerWaterName))
                {
                    spawnAllowed = true;
                }

                if(spawnOnThis != null && hit.collider.gameObject == spawnOnThis)
                {
                    spawnAllowed = true;
                }

                // Only terrain, the water layer or spawnOnThis are accepted; any other hit gives
                // no spawn.
                if(spawnAllowed == false)
                {
                    return;
                }

                GameObject instantiatedGameObject = Instantiate(_objectToInstantiate, grownThingsContainer.transform);
                instantiatedGameObject.transform.position = hit.point;

                if(canRecolt == false)
                {
                    // Without colliders, objects that cannot be harvested block nothing and cannot
                    // be raycast.
                    GameObjects.RemoveCollidersOnChildren(instantiatedGameObject, false);
                }
                instantiatedGameObject.transform.position = new Vector3(instantiatedGameObject.transform.position.x, instantiatedGameObject.transform.position.y - downValue, instantiatedGameObject.transform.position.z);

                //Orient to hit's normal
                float random = Random.value * 360;
                Quaternion randomYRotation = Quaternion.Euler(0f, 0f, random);
                // LookRotation aims the local Z axis along the normal; the 90 degree X rotation
                // turns the object's up to it, and the random Z turn spins it around that normal.
                Quaternion toRotation = Quaternion.LookRotation(alignWithNormal ? hit.normal : Vector3.up) * (randomYRotation * Quaternion.Euler(90, 0f, 0f));
                instantiatedGameObject.transform.rotation = toRotation;

                float sizeToApply = 0;
                if(_fromInit)
                {
                    // On init the size matches the stored growth, e.g. growSize 2 at growth 50
                    // gives 1; a replacement after a grab starts at 0.
                    sizeToApply = growSize * worldObjectGrower.GetGrowth() / 100f;
                }
                instantiatedGameObject.transform.localScale = new Vector3(sizeToApply, sizeToApply, sizeToApply); //Rested to 0 at the start, then grow as we pass

                if(instantiatedGameObject.GetComponent<WorldObjectAssociated>() != null && instantiatedGameObject.GetComponent<WorldObjectAssociated>().GetWorldObject() != null)
                {
                    // The world object gets the final position, with the down offset, so saving
                    // matches where the object stands.
                    instantiatedGameObject.GetComponent<WorldObjectAssociated>().GetWorldObject().SetPositionAndRotation(instantiatedGameObject.transform.position, Quaternion.identity);
                }
                
                if(instantiatedGameObject.GetComponent<ActionGrabable>() != null)
                {
                    // Not grabbable until Grow finds the growth at or above canGrabAtXPercent.
                    instantiatedGameObject.GetComponent<ActionGrabable>().SetCanGrab(false);
                    instantiatedGameObject.GetComponent<ActionGrabable>().grabedEvent += OnGrabedAGrowing;
                }
                
                instantiatedGameObjects.Add(instantiatedGameObject);
            }
        }

        /// <summary>
        /// This hasEnergy, is not the effective energy status, but this component is receiving the hasEnergy from the MachineEnergyHandler already
        /// </summary>
        /// <param name="_hasEnergy"></param>
        public void SetHasEnergy(bool _hasEnergy)
        {
            hasEnergy = _hasEnergy;
        }

        /// <summary>
        /// Repeat the growing process every seconds updateInterval
        /// This process of growing is executed by scaling the object bit-by-bit
        /// </summary>
        /// <returns></returns>
        private IEnumerator UpdateGrowing(float timeRepeat)
        {
            while (true)
            {
                Grow();
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        private void Grow()
        {
            // Without energy the objects keep their scale and the coroutine keeps polling.
            if (instantiatedGameObjects != null && instantiatedGameObjects.Count > 0 && hasEnergy)
            {
                bool allGameObjectAreGrown = true;
                foreach (GameObject goToGrow in instantiatedGameObjects)
                {
                    if (goToGrow == null)
                    {
                        continue;
                    }

                    // Each object grows by a random amount, so sizes vary; the last step can
                    // overshoot growSize.
                    if (goToGrow.transform.localScale.x <= growSize)
                    {
                        float growValue = growSpeed * Random.Range(0f, 1f);
                        goToGrow.transform.localScale += new Vector3(growValue, growValue, growValue);
                        allGameObjectAreGrown = false;

                        //If a tree for example
                        VegetationTree[] treesInChildren = goToGrow.GetComponentsInChildren<VegetationTree>();
                        for(int i = 0; i < treesInChildren.Length; i++)
                        {
                            treesInChildren[i].UpdateConditions();
                        }
                    }

                    //Used in CraftableUnlockProgressFromWorldObject.cs, to know the current growth       
                    int roundedGrowth = Mathf.RoundToInt(Mathf.InverseLerp(0, growSize, goToGrow.transform.localScale.x) * 100);
                    worldObjectGrower.SetGrowth(roundedGrowth);

                    if(goToGrow.GetComponent<ActionGrabable>() != null)
                    {
                        goToGrow.GetComponent<ActionGrabable>().SetCanGrab(roundedGrowth >= canGrabAtXPercent);
                    }
                }

                // Once every object has passed growSize the loop stops; a grab or inventory change
                // restarts it.
                if (allGameObjectAreGrown)
                {
                    worldObjectGrower.SetGrowth(100);
                    StopAllCoroutines();
                }
            }
        }

        /// <summary>
        /// Execute when gameobject is grabbed, this remove from the grown objects, to grab the grownObject to spawn a new random one
        /// 
        /// </summary>
        /// <param name="_worldObjectGrabed"></param>
        /// <param name="_showNotification"></param>
        private void OnGrabedAGrowing(WorldObject _worldObjectGrabed, bool _showNotification = true)
        {
            if(_worldObjectGrabed == null)
            {
                return;
            }

            // A grab on an inactive machine does not respawn anything.
            if(gameObject.activeInHierarchy == false)
            {
                return;
            }

            // The grabbed object is replaced by a new one at zero scale, and the growth loop
            // restarts.
            instantiatedGameObjects.Remove(_worldObjectGrabed.GetGameObject());

            GroupItem growableGroup = ((GroupItem)_worldObjectGrabed.GetGroup()).GetGrowableGroup();
            // Uses the group's own prefab when it has no growable group.
            GameObject gameObjectFromGroup = growableGroup != null ? growableGroup.GetAssociatedGameObject() : _worldObjectGrabed.GetGroup().GetAssociatedGameObject();
            InstantiateAtRandomPosition(gameObjectFromGroup, false);

            StopAllCoroutines();
            StartCoroutine(UpdateGrowing(updateInterval));
        }
    }
}
