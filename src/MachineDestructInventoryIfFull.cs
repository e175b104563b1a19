using UnityEngine;

namespace SpaceCraft 
{
    /// <summary>
    /// MachineDestructInventoryIfFull when full and if an option is active, will destroy / clean the inventory inside the machine
    /// 
    /// An actionable interactive need to be setted for this class as we do not manage any animation or gameplay caused by the cleanning process
    /// 
    /// Think to add a setting 1, "destruct inventory if full" in the machine : this setting will be automatically read and cached during the opening of the machine
    /// </summary>
    public class MachineDestructInventoryIfFull : MonoBehaviour
    {
        public ActionnableInteractive actionnableInteractiveToAction;

        private WorldObject worldObject;
        private Inventory inventory;

        public void SetWorldObjectForDestructIfFull(WorldObject _worldObject)
        {
            worldObject = _worldObject;
        }

        /// <summary>
        /// Get inventory to subscribe on his event for inventory modified
        /// </summary>
        /// <param name="_inventory"></param>
        public void SetDestructInventoryInventory(Inventory _inventory)
        {
            inventory = _inventory;
            inventory.inventoryContentModified += OnInventoryModified;
            TryToCleanInventory();
        }

        /// <summary>
        /// If the setting is setup, setting 0 is the default setting for the machine
        /// So setting 1 will clean 
        /// </summary>
        private void TryToCleanInventory()
        {
            // Only setting 1 enables cleaning; the world object must be set before the inventory
            // so the first check counts.
            if (worldObject != null && worldObject.GetSetting() == 1)
            {
                if (inventory.IsFull())
                {
                    inventory.DestroyAllItemsInside();
                    // Must be assigned; the visible feedback for a cleaning comes only from this
                    // interactive.
                    actionnableInteractiveToAction.OnActionInteractive();
                }
            }
        }

        private void OnInventoryModified(WorldObject _worldObjectModified, bool _added)
        {
            TryToCleanInventory();
        }
    }
}
