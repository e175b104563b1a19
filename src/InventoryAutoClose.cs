/*
 * When closeWhenFull is set, closes every open window as soon as the watched inventory becomes
 * exactly full. The listener is attached by SetInventoryAutoClose and detached on destroy.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class InventoryAutoClose : MonoBehaviour
    {
        public bool closeWhenFull;
        Inventory inventory;

        public void SetInventoryAutoClose(Inventory _inventory)
        {
            inventory = _inventory;
            inventory.inventoryContentModified += OnInventoryModified;
        }

        private void OnInventoryModified(WorldObject _worldObjectModified, bool _added)
        {
            // The check uses equality rather than >=, so a count already above the size does not
            // close the windows.
            if(closeWhenFull && inventory.GetInsideWorldObjects().Count == inventory.GetSize())
            {
                Managers.GetManager<WindowsHandler>().CloseAllWindows();
            }
        }
        private void OnDestroy()
        {
            if(inventory != null)
            {
                inventory.inventoryContentModified -= OnInventoryModified;
            }
        }
    }
}
