/*
 * Links a scene object to an Inventory and passes that inventory to each of the behaviours checked
 * in SetInventory that sit on the same GameObject. The inventory is either set from outside
 * through SetInventory or resolved lazily by GetInventory from an InventoryFromScene component.
 * That resolution reuses a registered inventory with the scene's id, or creates and fills a new
 * one. Objects that carry both InventoryShowContent and InventoryFromScene trigger this resolution
 * on their own two seconds after Start.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

namespace SpaceCraft
{
    public class InventoryAssociated : MonoBehaviour
    {
        private Inventory inventory;

        private void Start()
        {
            AutoInstantiate();
        }

        public void SetInventory(Inventory _inventory)
        {
            inventory = _inventory;

            // Groups from InventoryAuthorizedGroups are appended to the inventory's whitelist, so
            // calling SetInventory twice with one inventory lists them twice.
            if (GetComponent<InventoryAuthorizedGroups>() != null) 
            {
                foreach(Group _group in GetComponent<InventoryAuthorizedGroups>().GetAuthorizedGroups())
                {
                    inventory.AddAuthorizedGroup(_group);
                }
            }

            // Each check uses GetComponent, so only components on this same GameObject receive the
            // inventory, not components on its children.
            if (GetComponent<MachineGrower>() != null)
            {
                GetComponent<MachineGrower>().SetGrowerInventory(inventory);
            }
            if (GetComponent<MachineOutsideGrower>() != null)
            {
                GetComponent<MachineOutsideGrower>().SetGrowerInventory(inventory);
            }
            if (GetComponent<MachineGenerator>() != null)
            {
                GetComponent<MachineGenerator>().SetGeneratorInventory(inventory);
            }
            if (GetComponent<MachineFlockSpawner>() != null)
            {
                GetComponent<MachineFlockSpawner>().SetSpawnerInventory(inventory);
            }
            if (GetComponent<MachineConvertRecipe>() != null)
            {
                GetComponent<MachineConvertRecipe>().SetConverterInventory(inventory);
            }
            if (GetComponent<MachineAutoCrafter>() != null)
            {
                GetComponent<MachineAutoCrafter>().SetAutoCrafterInventory(inventory);
            }
            if (GetComponent<MachineDroneStation>() != null)
            {
                GetComponent<MachineDroneStation>().SetDroneStationInventory(inventory);
            }
            if (GetComponent<MachineTradePlatform>() != null)
            {
                GetComponent<MachineTradePlatform>().SetInventoryTradePlatform(inventory);
            }
            if (GetComponent<MachineDestructInventoryIfFull>() != null)
            {
                GetComponent<MachineDestructInventoryIfFull>().SetDestructInventoryInventory(inventory);
            }
            if (GetComponent<MachineOptimizer>() != null)
            {
                GetComponent<MachineOptimizer>().SetOptimizerInventory(inventory);
            }
            if (GetComponent<WorldUnitGenerationViaInventory>() != null)
            {
                GetComponent<WorldUnitGenerationViaInventory>().SetReferenceInventory(inventory);
            }
            if (GetComponent<WorldUnitMultiplierViaInventory>() != null)
            {
                GetComponent<WorldUnitMultiplierViaInventory>().SetReferenceInventory(inventory);
            }
            if (GetComponent<InventoryLockContent>() != null)
            {
                GetComponent<InventoryLockContent>().SetAutoLockInventory(inventory);
            }
            if (GetComponent<InventoryShowContent>() != null)
            {
                GetComponent<InventoryShowContent>().SetShowContentInventory(inventory);
            }
            if (GetComponent<InventoryHideIfFull>() != null)
            {
                GetComponent<InventoryHideIfFull>().SetHideIfFullInventory(inventory);
            }
            if (GetComponent<InventoryStartGameEvent>() != null)
            {
                GetComponent<InventoryStartGameEvent>().SetInventoryStartGameEvent(inventory);
            }
            if (GetComponent<InventoryAutoClose>() != null)
            {
                GetComponent<InventoryAutoClose>().SetInventoryAutoClose(inventory);
            }
        }

        public Inventory GetInventory()
        {
            // Resolution runs only while no inventory is set; later calls return the one already
            // stored.
            if(inventory == null)
            {
                InventoryFromScene _sceneInventory = GetComponent<InventoryFromScene>();
                // An inventory already registered under the scene's id is reused with its
                // contents, instead of new items being generated.
                Inventory _inventory = _sceneInventory != null ? InventoriesHandler.GetInventoryById(_sceneInventory.GetInventoryGeneratedId()) : null;
                if(_inventory != null)
                {
                    SetInventory(_inventory);
                }
                else if (_sceneInventory != null)
                {
                    List<Group> generatedGroups = _sceneInventory.GetGeneratedGroups();
                    // Created with the scene's id so that later lookups find it. An id of 0 makes
                    // CreateNewInventory assign the next free id.
                    Inventory newInventory = InventoriesHandler.CreateNewInventory(_sceneInventory.GetSize(), _sceneInventory.GetInventoryGeneratedId());
                    foreach (Group _group in generatedGroups)
                    {
                        WorldObject _worldObject = WorldObjectsHandler.CreateNewWorldObject(_group);
                        // Items go through AddItem before SetInventory applies the whitelist, so
                        // generated items are not checked against the authorized groups. An item
                        // refused because the inventory is full stays outside it.
                        newInventory.AddItem(_worldObject);
                    }

                    SetInventory(newInventory);
                }
            }

            // Returns null when no inventory was set and the object has no InventoryFromScene.
            return inventory;
        }

        private void AutoInstantiate()
        {
            if (GetComponent<InventoryShowContent>() != null && GetComponent<InventoryFromScene>() != null)
            {
                Invoke("GetInventory", 2);
            }
        }
    }
}
