using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// MachineGrower extends MachineGrowerBase and handle the growing process of an existing item
    ///
    /// To do so, this class get the inventory stored into it, and will build a gameobject (whith no gameplay component, a mesh/prefab of a item) when the inventory is not empty
    /// This gameobject will ne growing, and finally eventually spawn a new world object (example of a vegetable that can be grabbed)
    ///
    /// This class doesn't gof for new world object from the crafting
    /// 
    /// eg: Fill the machine grower with an iron mine, coal mine, and other inorganic, and other minerals and it will grow from 0 to 100 into a gameobject
    ///     Eventually a new world object iron can also be spawned, if needed to collect
    /// 
    /// For the growing of the things that will be spawned from a machine grower (like a tree)
    /// MachineOutsideGrower.cs is responsible for this other behaviour
    /// </summary>
    public class MachineGrower : MachineGrowerBase
    {
        /// <summary>
        /// Parent transform for the visual copy, and the position where a grown world object is
        /// spawned.
        /// </summary>
        public GameObject spawnPoint;

        public float growSpeed;
        public float rotateSpeed;

        [Tooltip("Optionnal : If we want things to rotate with the grower while it grows")]
        public List<GameObject> thingsToRotate;

        [Tooltip("If checked : spawn a world object when grown. ie: For vegetables")]
        public bool spawnWorldObjectWhenFullyGrow;

        public float chanceOfGettingSeedsOnHundred;

        private WorldObject worldObjectGrower;
        private Inventory inventory;
        private GameObject instantiatedGameObject;
        private bool hasEnergy;
        /// <summary>
        /// Growth restarts at 30 percent when the inventory empties, so a new item starts visibly
        /// small rather than at zero scale.
        /// </summary>
        private float minGrowth = 0.3f;
        private float updateSizeInterval = 0.5f;

        /// <summary>
        /// Set the inventory storage of the world object, and listen any modification of the items inside
        /// </summary>
        /// <param name="_inventory"></param>
        public void SetGrowerInventory(Inventory _inventory)
        {
            inventory = _inventory;
            worldObjectGrower = GetComponent<WorldObjectAssociated>().GetWorldObject();

            inventory.inventoryContentModified += OnInventoryModified;
            OnInventoryModified();

            // The interval is scaled by the performance level; growSpeed is multiplied by it, so
            // the growth per second stays the same when ticks are fewer.
            updateSizeInterval = Performances.ReduceFloatAccordingToLevel(updateSizeInterval, Performances.LowFPSLevel.low);
            StartCoroutine(UpdateSize());
        }

        /// <summary>
        /// This hasEnergy, is not the effective energy status, but this component is receiving the hasEnergy from the MachineEnergyHandler already
        /// </summary>
        /// <param name="_hasEnergy"></param>
        public void SetHasEnergy(bool _hasEnergy)
        {
            hasEnergy = _hasEnergy;
            this.enabled = hasEnergy;
        }

        /// <summary>
        /// Trigger 
        /// </summary>
        /// <param name="_worldObjectModified"></param>
        /// <param name="_added"></param>
        private void OnInventoryModified(WorldObject _worldObjectModified = null, bool _added = false)
        {
            if(inventory.GetInsideWorldObjects().Count > 0)
            {
                // Stored growth is 0 to 100 and is used directly as the uniform scale, e.g. growth
                // 45 gives a local scale of 0.45.
                float ratioOfGrowing = worldObjectGrower.GetGrowth() / 100f;
                // An item already at 100 on load is not rebuilt; the spawned object is looked up
                // and reattached after a delay, once world objects near the spawn point exist.
                if(ratioOfGrowing == 1 && spawnWorldObjectWhenFullyGrow)
                {
                    Invoke(nameof(HandleAlreadyGrownObject), 2.5f);
                }
                else
                {
                    // Every call with items inside instantiates a new copy; the previous
                    // instantiatedGameObject reference is overwritten, not destroyed here.
                    InstantiatedGameObjectFromInventory(new Vector3(ratioOfGrowing, ratioOfGrowing, ratioOfGrowing));
                    this.enabled = true;
                }
            }
            else
            {
                worldObjectGrower.SetGrowth(Mathf.RoundToInt(minGrowth * 100));
                if(instantiatedGameObject != null)
                {
                    Destroy(instantiatedGameObject);
                }
                instantiatedGameObject = null;
            }
        }

        /// <summary>
        /// Build the child: The gameobject with the mesh inside the machine grower
        /// </summary>
        /// <param name="_scale"></param>
        private void InstantiatedGameObjectFromInventory(Vector3 _scale)
        {
            // Only the first stored item drives the visual; a group with no growable group gives
            // no visual, and UpdateSize then does nothing.
            GroupItem groupGrowable = ((GroupItem)inventory.GetInsideWorldObjects()[0].GetGroup()).GetGrowableGroup();
            if (groupGrowable == null)
            {
                return;
            }
            GameObject gameObjectFromGroup = groupGrowable.GetAssociatedGameObject();
            instantiatedGameObject = Instantiate(gameObjectFromGroup, spawnPoint.transform);
            instantiatedGameObject.transform.localScale = _scale;

            // The visual copy must not be grabbable; only the world object spawned at full growth
            // may be picked up.
            if(instantiatedGameObject.GetComponent<ActionGrabable>())
            {
                Destroy(instantiatedGameObject.GetComponent<ActionGrabable>());
            }
        }

        /// <summary>
        /// The growing process is done here.
        /// 
        /// We scale the instantiatedGameObject in function of time
        /// 
        /// During the growing process, every interval : the world object state is updated (world serialization)
        /// </summary>
        /// <returns></returns>
        private IEnumerator UpdateSize()
        {
            while(true)
            {
                // Growth stops while unpowered or once growth reaches 100, and resumes from the
                // current scale.
                if(instantiatedGameObject != null && hasEnergy && worldObjectGrower.GetGrowth() < 100)
                {
                    // Growth is treated as finished within 0.1 of unit scale, so the last step
                    // never has to land exactly on 1.
                    if (Vector3.Distance(instantiatedGameObject.transform.localScale, new Vector3(1, 1, 1)) > 0.1f)
                    {
                        instantiatedGameObject.transform.localScale +=
                            new Vector3(growSpeed * updateSizeInterval, growSpeed * updateSizeInterval, growSpeed * updateSizeInterval);
                        // The scale is written back as growth on every tick, so a save keeps the
                        // progress.
                        worldObjectGrower.SetGrowth(Mathf.RoundToInt(instantiatedGameObject.transform.localScale.x * 100));
                    }
                    else
                    {
                        worldObjectGrower.SetGrowth(100);
                        if(spawnWorldObjectWhenFullyGrow)
                        {
                            WorldObject worldObjectFromInventory = inventory.GetInsideWorldObjects()[0];
                            GameObject gameObjectFromInventory = 
                                WorldObjectsHandler.CreateAndInstantiateWorldObject(((GroupItem)worldObjectFromInventory.GetGroup()).GetGrowableGroup(), spawnPoint.transform.position, instantiatedGameObject.transform.rotation);
                            // The spawned object is made grabbable if its prefab lacks the
                            // component, so OnVegetableGrabed can always be subscribed.
                            ActionGrabable actionGrabable = gameObjectFromInventory.GetComponent<ActionGrabable>() == null ? gameObjectFromInventory.AddComponent<ActionGrabable>() : gameObjectFromInventory.GetComponent<ActionGrabable>();
                            actionGrabable.grabedEvent += OnVegetableGrabed;

                            Destroy(instantiatedGameObject);
                            // The lock delay keeps the stored item from leaving the inventory
                            // while the grown object stands in the machine.
                            worldObjectFromInventory.SetLockInInventoryTime(Time.time + 0.01f);
                        }
                    }
                }
                // Runs for the lifetime of the component; disabling the component does not stop
                // this coroutine.
                yield return new WaitForSeconds(updateSizeInterval);
            }
        }

        private void Update()
        {
            if(instantiatedGameObject != null && hasEnergy && worldObjectGrower.GetGrowth() < 100 && rotateSpeed > 0)
            {
                // Rotation is per frame, not per second, so the speed depends on frame rate.
                instantiatedGameObject.transform.Rotate(new Vector3(0, rotateSpeed, 0));

                foreach (GameObject thingToRotate in thingsToRotate)
                {
                    thingToRotate.transform.Rotate(new Vector3(0, rotateSpeed, 0));
                }
            }
        }
        
        /// <summary>
        /// When grabbed : we go back to start the growing process, by removing from the inventory (the world object inside the machine garden will restart the growing process)
        /// We also events with some percent, to get back some seed of the object grown
        /// </summary>
        /// <param name="_worldObjectGrabed"></param>
        /// <param name="_showNotification"></param>
        private void OnVegetableGrabed(WorldObject _worldObjectGrabed, bool _showNotification = true)
        {
            // Grabbing consumes the stored item; a seed roll may put it back, which fires
            // OnInventoryModified and restarts growth.
            Destroy(instantiatedGameObject);
            WorldObject worldObjectFromInventory = inventory.GetInsideWorldObjects()[0];
            inventory.RemoveItem(worldObjectFromInventory, false);
            // Random.Range(0,100) on ints returns 0 to 99, so a chance of 100 always succeeds and
            // a chance of 0 still succeeds one time in a hundred.
            if(chanceOfGettingSeedsOnHundred >= Random.Range(0,100))
            {
                PlayerMainController player = Managers.GetManager<PlayersManager>().GetActivePlayerController();
                // The lock is cleared before re-adding so the returned item can be taken out
                // again.
                worldObjectFromInventory.SetLockInInventoryTime(0);
                inventory.AddItem(worldObjectFromInventory);

                if (_showNotification)
                {
                    Managers.GetManager<DisplayersHandler>().GetInformationsDisplayer().AddInformation(2.5f,
                        Readable.GetGroupName(worldObjectFromInventory.GetGroup()), DataConfig.UiInformationsType.InInventory,
                        worldObjectFromInventory.GetGroup().GetImage());
                }
            }
            else
            {
                // A failed seed roll destroys the stored item for good.
                WorldObjectsHandler.DestroyWorldObject(worldObjectFromInventory, false);
            }
        }

        private void HandleAlreadyGrownObject()
        {
            //In this water grow, the object could already be grown when loading the game, so we instantiate it, and force to give the world object to the player
            WorldObject worldObjectFromInventory = inventory.GetInsideWorldObjects()[0];
            GroupItem groupGrowable = ((GroupItem)worldObjectFromInventory.GetGroup()).GetGrowableGroup();

            List<WorldObject> allWo = WorldObjectsHandler.GetAllWorldObjects();
            // Matches the earlier spawned grown object by its position within 0.2 of the spawn
            // point; the first match wins.
            float minDistance = 0.2f;
            foreach (WorldObject wo in allWo)
            {
                if((wo.GetPosition() - spawnPoint.transform.position).magnitude < minDistance)
                {
                    ActionGrabable actionGrabable = wo.GetGameObject().GetComponent<ActionGrabable>();
                    if(actionGrabable != null)
                    {
                        actionGrabable.grabedEvent += OnVegetableGrabed;
                    }
                    Destroy(instantiatedGameObject);
                    instantiatedGameObject = null;
                    worldObjectFromInventory.SetLockInInventoryTime(Time.time + 0.01f);
                    break;
                }
            }
        }

        #region Getter-Setter -----
        public float GetChanceOfGettingSeedsOnHundred()
        {
            return chanceOfGettingSeedsOnHundred;
        }

        public float GetGrowthSpeed()
        {
            return growSpeed;
        }
        #endregion
    }
}
