/*
 * Gives each item in an inventory a time at which it becomes locked; InventoryDisplayer attaches
 * no handlers to locked items. SetAutoLockInventory subscribes to content changes, hides move-all,
 * and sets items already present to lock almost at once. Update polls while some item has not
 * reached lock stage 1, asking the inventory to refresh its display, and turns itself off once all
 * items are locked or the inventory is empty; a content change turns it back on.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class InventoryLockContent : MonoBehaviour
    {
        /// <summary>
        /// True uses GameConfig.timeBeforeLockInInventory; false uses lockTime seconds.
        /// </summary>
        public bool defaultLockTime = true;
        public float lockTime;
        private List<WorldObject> worldObjectsThatStartedLockProcess = new List<WorldObject>();
        private Inventory inventory;


        public void SetAutoLockInventory(Inventory _inventory)
        {
            inventory = _inventory;
            // Disabled so Update does not run before the first check has stamped the existing
            // items.
            enabled = false;
            inventory.inventoryContentModified += OnInventoryModified;
            InventoryDisplayOptions inventoryDisplayOptions = new InventoryDisplayOptions();
            inventoryDisplayOptions.showMoveAll = false;
            inventory.SetDisplayOptions(inventoryDisplayOptions);
            FirstInventoryCheck();
        }
        
        private void FirstInventoryCheck()
        {
            foreach (WorldObject worldObject in inventory.GetInsideWorldObjects())
            {
                // Items already present lock 0.01 seconds from now, effectively at once.
                worldObject.SetLockInInventoryTime(Time.time + 0.01f);
                worldObjectsThatStartedLockProcess.Add(worldObject);
            }
            enabled = true;
        }

        private void OnInventoryModified(WorldObject _worldObjectModified, bool _added)
        {
            // All newly stamped items in one change share the same lock time; items already locked
            // keep theirs.
            float lockInInventoryTime = defaultLockTime ? Time.time + GameConfig.timeBeforeLockInInventory : Time.time + lockTime;
            foreach (WorldObject worldObject in inventory.GetInsideWorldObjects())
            {
                if (!worldObject.GetIsLockedInInventory())
                {
                    worldObject.SetLockInInventoryTime(lockInInventoryTime);
                    worldObjectsThatStartedLockProcess.Add(worldObject);
                }
            }

            // Walking backwards keeps removal from shifting entries not yet visited; items that
            // left the inventory get their lock time reset to 0.
            for (int i = worldObjectsThatStartedLockProcess.Count - 1; i > -1; i--) {
                WorldObject worldObject = worldObjectsThatStartedLockProcess[i];
                if (!inventory.ContainWorldObject(worldObject))
                {
                    worldObject.SetLockInInventoryTime(0);
                    worldObjectsThatStartedLockProcess.Remove(worldObject);
                }
            }
            enabled = true;
        }

        private void Update()
        {
            if(inventory == null || inventory.IsEmpty())
            {
                enabled = false;
                return;
            }
            List<WorldObject> content = inventory.GetInsideWorldObjects();
            bool allIsLocked = true;
            foreach(WorldObject worldObject in content) {
                if(worldObject.GetLockStage() >= 1)
                {
                    inventory.RefreshDisplayerContent();
                }
                else
                {
                    allIsLocked = false;
                }
            }
            if(!allIsLocked)
            {
                inventory.ReEnableRefreshDisplayBlocks();
            }
            // Update keeps running only while some item still reports a lock stage below 1.
            enabled = !allIsLocked;
        }

        /// <summary>
        /// Unsubscribing stops a destroyed component from receiving content changes.
        /// </summary>
        private void OnDestroy()
        {
            if(inventory != null)
            {
                inventory.inventoryContentModified -= OnInventoryModified;
            }
        }

    }
}
