/*
 * Makes a world object's generation of one unit depend on whether an inventory holds anything. An
 * empty inventory sets generation to 0, and a non-empty one restores the object's default through
 * ResetUnitGeneration. Every change forces that unit to recompute its rates. SetReferenceInventory
 * must be called to subscribe to the inventory and apply its current state.
 */
using UnityEngine;

namespace SpaceCraft
{
    [RequireComponent(typeof(WorldObjectAssociated))]
    public class WorldUnitGenerationViaInventory : MonoBehaviour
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
            // The handler ignores both arguments, so null and true are placeholders that just
            // trigger one evaluation.
            OnInventoryModified(null, true);
        }

        private void OnInventoryModified(WorldObject _worldObjectModified, bool _added)
        {
            if (inventory.GetInsideWorldObjects().Count == 0) worldObjectAssociated.GetWorldObject().SetUnitGeneration(worldUnitType, 0f);
            else worldObjectAssociated.GetWorldObject().ResetUnitGeneration(worldUnitType);
            // Without this, the unit would only rescan objects when a new one is built, and the
            // changed generation would not show up in its rate.
            Managers.GetManager<WorldUnitsHandler>().GetUnit(worldUnitType).ForceResetValues();
        }
    }
}
