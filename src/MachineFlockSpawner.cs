using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// MachineFlockSpawner add an inventory of child behaviour flocking to a flock parent gameobject
    /// 
    /// This means, that according to the inventory of the world object associated at this component
    /// 
    /// Based on the subcategory of the group of all the itema inside the inventory, we will instantiate gameobjects that behaviour will follow FlockController.cs
    /// 
    /// We also have an option to add more flock member according to the inventory (a multiplicator of item)
    /// </summary>
    public class MachineFlockSpawner : MachineGrowerBase
    {
        public FlockController flockController;
        public List<DataConfig.ItemSubCategory> authorizedSubCategoryToSpawn;

        [Tooltip("Each larvae will add this number to the flock")]
        public int numberOfFlockChildPerItem;

        private WorldObject worldObjectFlockSpawner;
        private Inventory inventory;

        public void SetWorldObjectForSpawner(WorldObject _worldObject)
        {
            worldObjectFlockSpawner = _worldObject;
        }

        /// <summary>
        /// Get the inventory that will serve the base of the spawn process for this machine flock
        /// </summary>
        /// <param name="_inventory"></param>
        public void SetSpawnerInventory(Inventory _inventory)
        {
            inventory = _inventory;
            inventory.inventoryContentModified += OnInventoryModified;

            // Reduced by the performance level once; calling this setter again reduces it again.
            numberOfFlockChildPerItem = Performances.ReduceIntAccordingToLevel(numberOfFlockChildPerItem, Performances.LowFPSLevel.high);

            if (inventory.GetInsideWorldObjects().Count > 0)
            {
                AddInventoryFlockChildren();
            }
        }

        private void AddInventoryFlockChildren()
        {
            foreach (WorldObject worldObj in inventory.GetInsideWorldObjects())
            {
                AddOrRemoveIfAuthorized(worldObj, true);
            }
        }

        private void OnInventoryModified(WorldObject _worldObjectModified, bool _added)
        {
            AddOrRemoveIfAuthorized(_worldObjectModified, _added);
        }

        /// <summary>
        /// Called when inventory is changed, to add the prefab associated at the group in the inventory
        /// This prefab will be used by FlockController to instantiate the new flock memeber
        /// </summary>
        /// <param name="_worldobject"></param>
        /// <param name="_add"></param>
        private void AddOrRemoveIfAuthorized(WorldObject _worldobject, bool _add)
        {
            // Only item groups can spawn flock members.
            if(_worldobject.GetGroup() is GroupItem == false)
            {
                return;
            }

            GroupItem groupItem = (GroupItem)_worldobject.GetGroup();
            if (authorizedSubCategoryToSpawn.Contains(groupItem.GetItemSubCategory()))
            {
                //Add to the number according to the machine setup (example here : a larvae is equal to 10 flocking two spawn)
                int toAddToFlock = numberOfFlockChildPerItem;

                //Check in case of specific change number according to the sub category
                MachineFlockSpawnerCountConditions countConditions = GetComponent<MachineFlockSpawnerCountConditions>();
                // An override in the count conditions replaces the per-item default for that sub
                // category.
                if (countConditions != null && countConditions.GetSubCategories().Contains(groupItem.GetItemSubCategory()))
                {
                    toAddToFlock = countConditions.GetCountForCategories()[countConditions.GetSubCategories().IndexOf(groupItem.GetItemSubCategory())];
                }

                // A group with no growable prefab adds nothing and does not update the interactive
                // visuals.
                if(groupItem.GetGrowableGroup() == null)
                {
                    return;
                }

                if (_add)
                {
                    flockController.AddToFlock(groupItem.GetGrowableGroup().GetAssociatedGameObject(), toAddToFlock);
                }
                else
                {
                    // Removal uses the same count as adding, so the flock shrinks by what that
                    // item added.
                    flockController.RemoveFromFlock(groupItem.GetGrowableGroup().GetAssociatedGameObject(), toAddToFlock);
                }

                if(GetComponent<MachineFlockSpawnerInteractive>() != null)
                {
                    GetComponent<MachineFlockSpawnerInteractive>().OnSpawnChange(groupItem, _add);
                }
            }
        }
    }
}
