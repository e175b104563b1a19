/*
 * Starts every listed game event whenever a content change leaves the inventory full.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class InventoryStartGameEvent : MonoBehaviour
    {
        public List<GameEvent> gameEvents;
        private Inventory inventory;

        public void SetInventoryStartGameEvent(Inventory _inventory)
        {
            inventory = _inventory;
            inventory.inventoryContentModified += OnInventoryModified;
        }
        
        private void OnInventoryModified(WorldObject _worldObjectModified, bool _added)
        {
            // Full means the count equals the size, and this is checked on every change, so
            // emptying and refilling the inventory launches the events again.
            if (inventory.GetSize() == inventory.GetInsideWorldObjects().Count)
            {
                LaunchEvents();
            }       
        }

        private void LaunchEvents()
        {
            foreach (GameEvent gameEvent in gameEvents)
            {
                gameEvent.StartEvent();
            }
        }

        /// <summary>
        /// Unsubscribing stops a destroyed component from launching events.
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
