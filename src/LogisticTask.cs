/*
 * Holds one item delivery: the item, its source and target inventories with their world objects, a
 * state, and whether the item lies in the world instead of a supply inventory. It also keeps the
 * target's reserved-slot count in step, adding one on creation and removing one when set to Done.
 * The manager's capacity check reads that count.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class LogisticTask
    {
        WorldObject worldObjectToMove;
        WorldObject supplyInventoryWorldObject;
        WorldObject demandInventoryWorldObject;
        Inventory supplyInventory;
        Inventory demandInventory;
        LogisticData.TaskState taskState;
        bool isSpawnedObject;

        public LogisticTask(WorldObject _worldObjectToMove, Inventory _supplyInventory, Inventory _demandInventory, WorldObject _supplyInventoryWorldObject, WorldObject _demandInventoryWorldObject, bool _isSpawnedObject = false)
        {
            supplyInventory = _supplyInventory;
            demandInventory = _demandInventory;
            worldObjectToMove = _worldObjectToMove;
            supplyInventoryWorldObject = _supplyInventoryWorldObject;
            demandInventoryWorldObject = _demandInventoryWorldObject;
            taskState = LogisticData.TaskState.NotAttributed;
            
            // Reserves a demand slot at creation, before any drone is assigned.
            demandInventory.GetLogisticEntity().waitingDemandSlots++;
            isSpawnedObject = _isSpawnedObject;
        }

        public Inventory GetSupplyInventory() { return supplyInventory; }
        public Inventory GetDemandInventory() { return demandInventory; }
        public WorldObject GetSupplyInventoryWorldObject() { return supplyInventoryWorldObject; }
        public WorldObject GetDemandInventoryWorldObject() { return demandInventoryWorldObject; }
        public WorldObject GetWorldObjectToMove() { return worldObjectToMove; }
        public LogisticData.TaskState GetTaskState() { return taskState; }
        public bool GetIsSpawnedObject() { return isSpawnedObject; }

        /// <summary>
        /// Each call with Done releases one slot, and the count is floored at zero, so a count of 0
        /// stays 0.
        /// </summary>
        public void SetTaskState(LogisticData.TaskState _taskState)
        {
            taskState = _taskState;
            if (taskState == LogisticData.TaskState.Done)
            {
                demandInventory.GetLogisticEntity().waitingDemandSlots--;
            }
            if (demandInventory.GetLogisticEntity().waitingDemandSlots < 0)
            {
                demandInventory.GetLogisticEntity().waitingDemandSlots = 0;
            }
        }


    }
}
