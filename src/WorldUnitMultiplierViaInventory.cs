/*
 * Adds each inventory item's multiplier for one unit onto the owning world object. Items store the
 * multiplier in percent, so it is divided by 100. The amount is added when an item is inserted and
 * subtracted when it is removed, and then the unit is forced to recompute. SetReferenceInventory
 * subscribes to the inventory and applies the items already inside it.
 */
using UnityEngine;

namespace SpaceCraft
{
    [RequireComponent(typeof(WorldObjectAssociated))]
    public class WorldUnitMultiplierViaInventory : MonoBehaviour
    {
        public DataConfig.WorldUnitType worldUnitType;

        private Inventory inventory;
        private WorldObjectAssociated worldObjectAssociated;

        public void SetReferenceInventory(Inventory _inventory)
        {
            inventory = _inventory;
            worldObjectAssociated = GetComponent<WorldObjectAssociated>();
            inventory.inventoryContentModified += OnInventoryModified;
            OnInventorySet();
        }

        private void OnInventorySet()
        {
			// When the required component is missing, the forced reset below is skipped too.
			if (worldObjectAssociated == null) return;
			foreach (WorldObject wo in inventory.GetInsideWorldObjects())
            {
                GroupItem groupItem = (GroupItem)wo.GetGroup();
	            // Example: an item with a multiplier of 150 adds 1.5 to the world object's
	            // multiplier.
	            worldObjectAssociated.GetWorldObject().AddUnitGenerationMultiplier(worldUnitType, groupItem.GetGroupUnitMultiplier(worldUnitType) / 100f);
            }
            Managers.GetManager<WorldUnitsHandler>().GetUnit(worldUnitType).ForceResetValues();
        }

        private void OnInventoryModified(WorldObject _worldObjectModified, bool _added)
        {
            // Without a specific item there is nothing to add or subtract, so the call is ignored.
            if (_worldObjectModified == null) return;
            GroupItem groupItem = (GroupItem)_worldObjectModified.GetGroup();
            // A removal subtracts exactly what the insertion added, so adding and removing the
            // same item returns the object to its earlier multiplier.
            float unitMultiplier = _added ? groupItem.GetGroupUnitMultiplier(worldUnitType) / 100f : (groupItem.GetGroupUnitMultiplier(worldUnitType) / 100f) * -1;
            worldObjectAssociated.GetWorldObject().AddUnitGenerationMultiplier(worldUnitType, unitMultiplier);
            Managers.GetManager<WorldUnitsHandler>().GetUnit(worldUnitType).ForceResetValues();
        }
    }
}
