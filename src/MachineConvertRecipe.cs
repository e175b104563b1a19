/*
 * Every two seconds, once its world object's growth reaches 100, replaces the converter
 * inventory's contents with one new item of the first linked group. It then resets growth and
 * clears the links. SetWorldObjectForConvertRecipe and SetConverterInventory must be called before
 * the first check runs. Build previews never start the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class MachineConvertRecipe : MonoBehaviour
    {
        float checkEvery = 2f;
        Inventory inventory;
        WorldObject worldObject;

        private void Start()
        {
            // A build preview has no world object to check.
            if (GetComponentInParent<ConstructibleGhost>() != null)
            {
                return;
            }

            StartCoroutine(CheckIfFullyGrownCoroutine(checkEvery));
        }

        public void SetWorldObjectForConvertRecipe(WorldObject _worldObject)
        {
            worldObject = _worldObject;
        }

        public void SetConverterInventory(Inventory _inventory)
        {
            inventory = _inventory;
        }

        IEnumerator CheckIfFullyGrownCoroutine(float timeRepeat)
        {
            while (true)
            {
                CheckIfFullyGrown();
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        public void CheckIfFullyGrown()
        {
            // Growth at or above 100 triggers one conversion.
            if (worldObject.GetGrowth() >= 100)
            {
                Group linkedGroup = worldObject.GetLinkedGroups()[0];
                GroupItem groupToCraft = (GroupItem)linkedGroup;

                if (linkedGroup != null)
                {
                    //Remove all previous item inside
                    List<WorldObject> insideWorldObjects = inventory.GetInsideWorldObjects();
                    // Walks from the end so that removing items does not shift the ones still to
                    // visit.
                    for (int i = insideWorldObjects.Count - 1; i > -1; i--)
                    {
                        WorldObject insideWorldObject = insideWorldObjects[i];
                        inventory.RemoveItem(insideWorldObject, true);
                    }

                    //We create and add an item from the recipe
                    WorldObject newWorldObjectInInventory = WorldObjectsHandler.CreateNewWorldObject(groupToCraft, 0, null);
                    inventory.AddItem(newWorldObjectInInventory);

                    //Remove growth
                    worldObject.SetGrowth(0);
                    //linkedGroups empty so this machine only convert to this group
                    worldObject.SetLinkedGroups(null);
                }
            }
        }
    }
}
