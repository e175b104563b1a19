/*
 * Turns nearby items into a linked recipe's product on a timer. Each instance starts its crafting
 * loop after a staggered delay. Every craftEveryXSec seconds, when powered, not full and linked to
 * a group, it scans world objects within range, including the contents of containers. If every
 * ingredient of the first linked group's recipe is found, it destroys them and adds the product to
 * its own inventory. The scan results also feed the group listing, and the attempt time feeds the
 * loader progress value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    [RequireComponent(typeof(WorldObjectAssociated))]
    [RequireComponent(typeof(InventoryAssociated))]
    public class MachineAutoCrafter : ActionCrafter
    {
        public float range;
        public ParticlesRay particlesRay;
        public float craftEveryXSec;

        List<WorldObject> worldObjectsInRange = new List<WorldObject>();
        List<Group> groupsInRangeForListing = new List<Group>();
        Inventory autoCrafterInventory;
        bool hasEnergy;
        float timeHasCrafted;
        /// <summary>
        /// Shared across all instances and only ever increased, so the Nth instance started waits
        /// N/10 seconds: 0.1 s, 0.2 s, and so on.
        /// </summary>
        static float instancedAutocrafters;

        private void Start()
        {
            instancedAutocrafters += 1f;
            //Dirty but it will just delay each autocrafter by 100ms, avoiding strange coroutine alignements
            Invoke("StartWithDelay", instancedAutocrafters / 10f);

            // We start init the old way with start of parent ActionCrafter
            base.Start();
        }

        private void StartWithDelay()
        {
            StartCoroutine(TryToCraft(craftEveryXSec));
        }

        public void SetAutoCrafterInventory(Inventory _autoCrafterInventory)
        {
            autoCrafterInventory = _autoCrafterInventory;

            WorldObjectAssociated worldObjectAssociated = GetComponent<WorldObjectAssociated>();
            ScreenShowLinkedGroup screenShowLinkedGroup = GetComponentInChildren<ScreenShowLinkedGroup>();
            if (screenShowLinkedGroup != null)
            {
                screenShowLinkedGroup.SetGroupSelectedImage(worldObjectAssociated.GetWorldObject());
            }
        }
        
        public void SetHasEnergy(bool _hasEnergy)
        {
            hasEnergy = _hasEnergy;
        }

        /// <summary>
        /// The timestamp is taken on every attempt that passes the checks, whether or not a craft
        /// follows. Only the first linked group is crafted.
        /// </summary>
        IEnumerator TryToCraft(float timeRepeat)
        {
            while (true)
            {
                if (hasEnergy)
                {
                    if (autoCrafterInventory != null && !autoCrafterInventory.IsFull() && GetComponent<WorldObjectAssociated>().GetWorldObject() != null) 
                    {
                        timeHasCrafted = Time.time;
                        List<Group> linkedGroups = GetComponent<WorldObjectAssociated>().GetWorldObject().GetLinkedGroups();
                        if (linkedGroups != null && linkedGroups.Count > 0)
                        {
                            //Check for items in range
                            SetItemsInRange();

                            //If the craft is possible, we craft
                            CraftIfPossible(linkedGroups[0]);
                        }
                    }
                }
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        /// <summary>
        /// Rebuilds both lists from scratch, skipping objects at exactly Vector3.zero or beyond
        /// range. An object with a linked inventory contributes all its contents as ingredients and
        /// its own group for listing; a loose GroupItem contributes itself.
        /// </summary>
        void SetItemsInRange()
        {
            List<WorldObject> allWorldObjects = WorldObjectsHandler.GetAllWorldObjects();
            List<Inventory> inventories = new List<Inventory>();
            worldObjectsInRange.Clear();
            groupsInRangeForListing.Clear();

            // The inventory reference is refreshed from InventoryAssociated on every scan.
            autoCrafterInventory = GetComponent<InventoryAssociated>().GetInventory();

            foreach (WorldObject worldObject in allWorldObjects)
            {
                if (worldObject.GetPosition() != Vector3.zero && Vector3.Distance(worldObject.GetPosition(), gameObject.transform.position) < range)
                {
                    if (worldObject.GetLinkedInventoryId() != 0)
                    {
                        Inventory inventory = InventoriesHandler.GetInventoryById(worldObject.GetLinkedInventoryId());
                        inventories.Add(inventory);
                        groupsInRangeForListing.Add(worldObject.GetGroup());
                        foreach (WorldObject worldObjectInside in inventory.GetInsideWorldObjects())
                        {
                            worldObjectsInRange.Add(worldObjectInside);
                        }
                    }
                    else if (worldObject.GetGroup() is GroupItem)
                    {
                        worldObjectsInRange.Add(worldObject);
                        groupsInRangeForListing.Add(worldObject.GetGroup());
                    }
                }
            }
        }

        /// <summary>
        /// Matches greedily on a copy of the in-range list, taking one distinct object per recipe
        /// entry. A recipe of Iron, Iron, Silicon with only one Iron and one Silicon nearby matches
        /// 2 of 3 entries, so nothing is consumed.
        /// </summary>
        void CraftIfPossible(Group _linkedGroup)
        {
            List<WorldObject> worldObjectsIngredients = new List<WorldObject>();
            List<WorldObject> worldObjectsInRangeLeft = new List<WorldObject>(worldObjectsInRange);
            foreach (Group ingredientGroup in _linkedGroup.GetRecipe().GetIngredientsGroupInRecipe())
            {
                foreach (WorldObject worldObjectIngredient in worldObjectsInRangeLeft)
                {
                    if (worldObjectIngredient.GetGroup() == ingredientGroup)
                    {
                        worldObjectsIngredients.Add(worldObjectIngredient);
                        worldObjectsInRangeLeft.Remove(worldObjectIngredient);
                        // Breaking right after Remove keeps the enumeration of the list valid.
                        break;
                    }
                }
            }

            // Only a full match crafts. Ingredients are destroyed before the product is created
            // and added.
            if (worldObjectsIngredients.Count == _linkedGroup.GetRecipe().GetIngredientsGroupInRecipe().Count)
            {
                WorldObjectsHandler.DestroyWorldObjects(worldObjectsIngredients, true);
                WorldObject newWorldObjectInInventory = WorldObjectsHandler.CreateNewWorldObject(_linkedGroup, 0, null);
                autoCrafterInventory.AddItem(newWorldObjectInInventory);
                CraftAnimation((GroupItem)_linkedGroup);
            }
        }

        /// <summary>
        /// Rescans on each call, so the listing reflects current positions.
        /// </summary>
        public List<Group> GetGroupsInRangeForListing()
        {
            SetItemsInRange();
            return groupsInRangeForListing;
        }
        public float GetRange()
        {
            return range;
        }
        /// <summary>
        /// Returns the fraction, from 0 to 1, of the interval elapsed since the last attempt.
        /// Mathf.InverseLerp clamps, so a 10 s interval with 4 s elapsed gives 0.4, and anything
        /// past 10 s gives 1.
        /// </summary>
        public float GetLoaderStatus()
        {
            return Mathf.InverseLerp(timeHasCrafted, timeHasCrafted + craftEveryXSec, Time.time);
        }
    }
}
