/*
 * Runs drone logistics. It keeps lists of inventories that demand or supply item groups, builds
 * one transport task per item that moves from a supply (or from the ground) to a matching demand,
 * and hands those tasks to idle drones or to drones released from the nearest station.
 * InitLogistics sorts the existing inventories and starts two repeating coroutines. One re-checks
 * every second whether a drone station is built and then rebuilds tasks; the other refreshes drone
 * collision status every half second. Update advances each flying drone only while logistics is
 * enabled and energy suffices. Tasks live in one dictionary keyed by item id; tasks marked Done
 * anywhere are pruned on the next planning pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class LogisticManager : MonoBehaviour
    {
        /// <summary>
        /// Group whose construction switches the whole system on; it is checked in
        /// SetGlobalLogisticsEnabled.
        /// </summary>
        public GroupData droneStationGroup;

        /// <summary>
        /// Drones currently out of a station. Docked drones are counted through the station list
        /// instead, and GetDronesInLogistics adds both.
        /// </summary>
        List<Drone> droneFleet = new List<Drone>();
        List<Inventory> supplyInventories = new List<Inventory>();
        List<Inventory> demandInventories = new List<Inventory>();
        List<MachineDroneStation> allDroneStations = new List<MachineDroneStation>();

        /// <summary>
        /// One task per moved item, keyed by the item's world object id, so an item is never the
        /// target of two tasks at once.
        /// </summary>
        Dictionary<int, LogisticTask> allLogisticTasks = new Dictionary<int, LogisticTask>();

        float previousKnowWorldObjectsIndex = 0f;

        RequireEnergyHandler requireEnergyHandler;
        bool hasLogisticsEnabled;
        /// <summary>
        /// Passed by reference to WorldObjectsHandler.HasNewConstructed, so the station check
        /// re-runs only when that call reports something new.
        /// </summary>
        float constructedIndex = 0;
        /// <summary>
        /// Remembered so that drones added later get the current map marker setting.
        /// </summary>
        bool isMapActivated;

        /// <summary>
        /// Must run before any tasks can be built. It fills the demand and supply lists once from
        /// all inventories (an inventory can be in both) and caches the energy handler that Update
        /// relies on.
        /// </summary>
        public void InitLogistics()
        {
            List<Inventory> inventories = InventoriesHandler.GetAllInventories();
            requireEnergyHandler = Managers.GetManager<RequireEnergyHandler>();
            foreach (Inventory inventory in inventories)
            {
                if (inventory.GetLogisticEntity().HasDemandGroups())
                {
                    demandInventories.Add(inventory);
                }
                if (inventory.GetLogisticEntity().HasSupplyGroups())
                {
                    supplyInventories.Add(inventory);
                }
            }

            StartCoroutine(SetTasksCoroutine(1f));
            StartCoroutine(SetCollidingStatusOfDrones(0.5f));
        }

        /// <summary>
        /// While logistics is off or energy is short, UpdateState is simply not called for any
        /// drone.
        /// </summary>
        private void Update()
        {
            if (!hasLogisticsEnabled)
            {
                return;
            }
            if (!requireEnergyHandler.HasEnoughEnergy())
            {
                return;
            }
            foreach (Drone drone in droneFleet)
            {
                drone.UpdateState(allDroneStations);
            }
        }

        /// <summary>
        /// Loops forever. The enable check runs first so that SetLogisticTasks sees the current
        /// state in the same tick.
        /// </summary>
        IEnumerator SetTasksCoroutine(float timeRepeat)
        {
            while (true)
            {
                SetGlobalLogisticsEnabled();
                SetLogisticTasks();
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        /// <summary>
        /// Each drone's component receives the fleet size, and index 0 is flagged separately;
        /// drones without a DroneColliding component are skipped.
        /// </summary>
        IEnumerator SetCollidingStatusOfDrones(float timeRepeat)
        {
            while (true)
            {
                for (int i = 0; i < droneFleet.Count; i++)
                {
                    DroneColliding droneColliding = droneFleet[i].gameObject.GetComponent<DroneColliding>();
                    if (droneColliding != null)
                    {
                        droneColliding.HandleStatutsBasedOnDistanceWithPlayer(droneFleet.Count, i == 0);
                    }
                }
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        void SetGlobalLogisticsEnabled()
        {
            if (WorldObjectsHandler.HasNewConstructed(ref constructedIndex))
            {
                hasLogisticsEnabled = WorldObjectsHandler.HasConstructedGroup(droneStationGroup);
            }
        }

        public bool GetGlobalLogisticsEnabled()
        {
            return hasLogisticsEnabled;
        }

        /// <summary>
        /// A drone that already carries a task is only added to the list. A drone with cargo but no
        /// task gets a new delivery target or loses its cargo. An empty drone takes the first
        /// unattributed task, which may be null.
        /// </summary>
        public void AddDroneToFleet(Drone _drone)
        {
            droneFleet.Add(_drone);
            if (_drone.GetLogisticTask() != null)
            {
                return;
            }
            if (_drone.GetDroneInventory().GetInsideWorldObjects().Count > 0)
            {
                FindDemandForDroneOrDestroyContent(_drone);
            }
            else
            {
                _drone.SetLogisticTask(GetANonAttributedTask());
            }
            _drone.SetMapMarkerVisibility(isMapActivated);
        }
        public void RemoveDroneFromFleet(Drone _drone)
        {
            droneFleet.Remove(_drone);
        }

        /// <summary>
        /// Only the first item in the drone's inventory is considered. Non-full demand inventories
        /// are scanned in list order for one that demands the item's group. Once a task exists for
        /// the item, later matches get null from CreateNewTaskForWorldObject because the id is
        /// already a key, so the drone keeps the first task. That task starts at ToDemand because
        /// the item is already aboard.
        /// </summary>
        void FindDemandForDroneOrDestroyContent(Drone _drone)
        {
            WorldObject wobj = _drone.GetDroneInventory().GetInsideWorldObjects()[0];
            // Cleared first so that the null test below reflects only this search.
            _drone.SetLogisticTask(null);

            foreach (Inventory demand in demandInventories)
            {
                if (!demand.IsFull())
                {
                    foreach (Group demandGroup in demand.GetLogisticEntity().GetDemandGroups())
                    {
                        if (demandGroup == wobj.GetGroup())
                        {
                            LogisticTask task = CreateNewTaskForWorldObject(_drone.GetDroneInventory(), demand, wobj);
                            if (task != null)
                            {
                                task.SetTaskState(LogisticData.TaskState.ToDemand);
                                _drone.SetLogisticTask(task);
                            }
                        }
                    }
                }
            }

            if (_drone.GetLogisticTask() == null)
            {
                //no demand found, destroy the item
                WorldObjectsHandler.DestroyWorldObject(wobj, false);
            }
        }


        /// <summary>
        /// One planning pass: create tasks for open demand slots, prune finished tasks, give
        /// pending tasks to idle fleet drones, then call drones out of stations for whatever is
        /// still unassigned.
        /// </summary>
        void SetLogisticTasks()
        {
            if (!hasLogisticsEnabled)
            {
                return;
            }

            List<WorldObject> worldObjectsByDrone = WorldObjectsHandler.GetPickablesByDronesWorldObjects();

            // Sorted highest priority first, so those demands claim supply items before lower
            // ones; for example, priorities 1, 3, 2 are visited as 3, 2, 1.
            demandInventories.Sort((x, y) => y.GetLogisticEntity().GetPriority().CompareTo(x.GetLogisticEntity().GetPriority()));
            foreach (Inventory demand in demandInventories)
            {
                if (!demand.IsFull())
                {
                    foreach (Group demandGroup in demand.GetLogisticEntity().GetDemandGroups())
                    {
                        foreach (Inventory supply in supplyInventories)
                        {
                            // An inventory that both supplies and demands a group never feeds
                            // itself.
                            if (supply != demand)
                            {
                                foreach (Group supplyGroup in supply.GetLogisticEntity().GetSupplyGroups())
                                {
                                    if (demandGroup == supplyGroup)
                                    {
                                        foreach (WorldObject worldObject in supply.GetWorldObjectsOfGroup(supplyGroup))
                                        {
                                            // Items inside plus slots reserved by open tasks must
                                            // stay below capacity. Each new task increments
                                            // waitingDemandSlots in its constructor. With size 10,
                                            // 7 inside and 2 waiting, one task is made (9 < 10);
                                            // the next check sees 10 and stops.
                                            if (demand.GetInsideWorldObjects().Count + demand.GetLogisticEntity().waitingDemandSlots < demand.GetSize())
                                            {
                                                CreateNewTaskForWorldObject(supply, demand, worldObject);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        foreach (WorldObject worldObject in worldObjectsByDrone)
                        {
                            if (worldObject.GetGroup() == demandGroup)
                            {
                                // Loose items need a live game object, a position other than
                                // Vector3.zero, and a grabbable component that currently allows
                                // grabbing, plus the same free-slot check as above.
                                if (worldObject.GetGameObject() != null && worldObject.GetPosition() != Vector3.zero)
                                {
                                    if (worldObject.GetGameObject().GetComponent<ActionGrabable>() != null && worldObject.GetGameObject().GetComponent<ActionGrabable>().GetCanGrab() && demand.GetInsideWorldObjects().Count + demand.GetLogisticEntity().waitingDemandSlots < demand.GetSize())
                                    {
                                        CreateNewTaskForWorldObjectForSpawnedObject(demand, worldObject);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Handle done tasks
            List<int> listToRemove = new List<int>();
            // Ids are collected first and removed afterwards, because a Dictionary cannot be
            // changed while it is being enumerated. A task toward a full demand is marked Done
            // here, which also releases its reserved slot.
            foreach (KeyValuePair<int, LogisticTask> task in allLogisticTasks)
            {
                if (task.Value.GetDemandInventory().IsFull())
                {
                    task.Value.SetTaskState(LogisticData.TaskState.Done);
                    listToRemove.Add(task.Key);
                }
                else if (task.Value.GetTaskState() == LogisticData.TaskState.Done)
                {
                    listToRemove.Add(task.Key);
                }
            }

            foreach (int taskId in listToRemove)
            {
                allLogisticTasks.Remove(taskId);
            }

            // Attribute tasks to drones which does not have tasks
            foreach (Drone drone in droneFleet)
            {
                // The first unattributed task is fetched for each drone in turn; once none
                // remains, the loop stops early.
                LogisticTask task = GetANonAttributedTask();
                if (task == null)
                {
                    break;
                }
                if (drone.GetLogisticTask() == null)
                {
                    drone.SetLogisticTask(task);
                }
            }

            // Drones docked in stations cover the unattributed tasks that remain after the fleet
            // pass.
            if (GetANonAttributedTask() != null)
            {
                //find all non attributed tasks
                foreach (KeyValuePair<int, LogisticTask> task in allLogisticTasks)
                {
                    if (task.Value.GetTaskState() == LogisticData.TaskState.NotAttributed)
                    {
                        LogisticTask logisticTask = allLogisticTasks[task.Key];

                        List<LogisticStationDistanceToTask> distanceToTaskOrdered = new List<LogisticStationDistanceToTask>();
                        foreach (MachineDroneStation station in allDroneStations)
                        {
                            // A task with neither a spawned item nor a supply object has no pickup
                            // point, so it gets no station candidates.
                            if (logisticTask.GetIsSpawnedObject() || logisticTask.GetSupplyInventoryWorldObject() != null)
                            {
                                Vector3 pickupPosition = logisticTask.GetIsSpawnedObject() ? logisticTask.GetWorldObjectToMove().GetPosition() : logisticTask.GetSupplyInventoryWorldObject().GetPosition();
                                // Distances are rounded to whole units before sorting; stations
                                // 12.4 and 30.6 away become 12 and 31.
                                int distance = Mathf.RoundToInt(Vector3.Distance(station.gameObject.transform.position, pickupPosition));
                                distanceToTaskOrdered.Add(new LogisticStationDistanceToTask(station, distance));
                            }
                        }

                        // Sorted ascending through LogisticStationDistanceToTask.CompareTo, so the
                        // nearest station is asked first. The first station that releases a drone
                        // carrying a Drone component gets the task, and the search stops.
                        distanceToTaskOrdered.Sort();
                        foreach (LogisticStationDistanceToTask distanceToTask in distanceToTaskOrdered)
                        {
                            GameObject droneToSendForTask = distanceToTask.GetMachineDroneStation().TryToReleaseOneDrone();
                            if (droneToSendForTask != null && droneToSendForTask.GetComponent<Drone>())
                            {
                                droneToSendForTask.GetComponent<Drone>().SetLogisticTask(logisticTask);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first NotAttributed task in dictionary enumeration order, or null when there
        /// is none.
        /// </summary>
        public LogisticTask GetANonAttributedTask()
        {
            foreach (KeyValuePair<int, LogisticTask> task in allLogisticTasks)
            {
                if (task.Value.GetTaskState() == LogisticData.TaskState.NotAttributed)
                { 
                    return allLogisticTasks[task.Key];
                }
            }
            return null;
        }

        /// <summary>
        /// Re-syncs one inventory after its demand or supply groups change. It joins or leaves each
        /// list without duplicates. Any task whose item group is no longer in the matching demand
        /// or supply groups is marked Done, to be pruned on the next planning pass.
        /// </summary>
        public void SetInventoryStatusInLogistics(Inventory _inventory)
        {
            if (_inventory.GetLogisticEntity().HasDemandGroups() && !demandInventories.Contains(_inventory))
            {
                demandInventories.Add(_inventory);
            }
            else if (!_inventory.GetLogisticEntity().HasDemandGroups())
            {
                demandInventories.Remove(_inventory);
            }
            if (_inventory.GetLogisticEntity().HasSupplyGroups() && !supplyInventories.Contains(_inventory))
            {
                supplyInventories.Add(_inventory);
            }
            else if (!_inventory.GetLogisticEntity().HasSupplyGroups())
            {
                supplyInventories.Remove(_inventory);
            }

            foreach (KeyValuePair<int, LogisticTask> pair in allLogisticTasks)
            {
                LogisticTask task = pair.Value;
                if (task.GetDemandInventory() == _inventory)
                {
                    if (!_inventory.GetLogisticEntity().GetDemandGroups().Contains(task.GetWorldObjectToMove().GetGroup()))
                    {
                        task.SetTaskState(LogisticData.TaskState.Done);
                    }
                }
                else if (task.GetSupplyInventory() == _inventory)
                {
                    if (!_inventory.GetLogisticEntity().GetSupplyGroups().Contains(task.GetWorldObjectToMove().GetGroup()))
                    {
                        task.SetTaskState(LogisticData.TaskState.Done);
                    }
                }
            }
        }

        public List<Inventory> GetSupplyInventories()
        {
            return supplyInventories;
        }
        public List<Inventory> GetDemandInventories()
        {
            return demandInventories;
        }

        /// <summary>
        /// A task that already picked its item keeps running when the supply goes away; only tasks
        /// not yet attributed or still heading to supply are closed, while any task toward a
        /// removed demand is closed.
        /// </summary>
        public void RemoveInventoryFromLogistics(Inventory _inventory)
        {
            demandInventories.Remove(_inventory);
            supplyInventories.Remove(_inventory);

            // Tasks are only marked Done here; SetLogisticTasks removes them from the dictionary
            // on its next pass.
            foreach (KeyValuePair<int, LogisticTask> pair in allLogisticTasks)
            {
                LogisticTask task = pair.Value;
                if (task.GetDemandInventory() == _inventory)
                {
                    task.SetTaskState(LogisticData.TaskState.Done);
                }
                else if (task.GetSupplyInventory() == _inventory && (task.GetTaskState() == LogisticData.TaskState.ToSupply || task.GetTaskState() == LogisticData.TaskState.NotAttributed))
                {
                    task.SetTaskState(LogisticData.TaskState.Done);
                }
            }
        }

        /// <summary>
        /// Creates a task only if the item has none yet and both inventories resolve to world
        /// objects. Otherwise it returns null without reserving a demand slot. It returns the
        /// stored task so callers can adjust its state.
        /// </summary>
        LogisticTask CreateNewTaskForWorldObject(Inventory _supplyInventory, Inventory _demandInventory, WorldObject _worldObject)
        {
            if (!allLogisticTasks.ContainsKey(_worldObject.GetId()))
            {
                WorldObject supplyInventoryWorldObject = WorldObjectsHandler.GetWorldObjectForInventory(_supplyInventory);
                WorldObject demandInventoryWorldObject = WorldObjectsHandler.GetWorldObjectForInventory(_demandInventory);
                if (demandInventoryWorldObject == null || supplyInventoryWorldObject == null)
                {
                    return null;
                }
                LogisticTask logisticTask = new LogisticTask(_worldObject, _supplyInventory, _demandInventory, supplyInventoryWorldObject, demandInventoryWorldObject);
                allLogisticTasks[_worldObject.GetId()] = logisticTask;
                return logisticTask;
            }
            return null;
        }
        /// <summary>
        /// Same as above for an item lying in the world. There is no supply inventory, and the task
        /// is flagged as spawned so pickup uses the item's own position.
        /// </summary>
        LogisticTask CreateNewTaskForWorldObjectForSpawnedObject(Inventory _demandInventory, WorldObject _worldObject)
        {
            if (!allLogisticTasks.ContainsKey(_worldObject.GetId()))
            {
                WorldObject demandInventoryWorldObject = WorldObjectsHandler.GetWorldObjectForInventory(_demandInventory);
                if (demandInventoryWorldObject == null)
                {
                    return null;
                }
                LogisticTask logisticTask = new LogisticTask(_worldObject, null, _demandInventory, null, demandInventoryWorldObject, true);
                allLogisticTasks[_worldObject.GetId()] = logisticTask;
                return logisticTask;
            }
            return null;
        }

        /// <summary>
        /// Matches by world object id and counts only tasks past NotAttributed, including Done
        /// tasks not yet pruned.
        /// </summary>
        public bool WorldObjectIsInTasks(WorldObject _worldObject)
        {
            foreach (KeyValuePair<int, LogisticTask> task in allLogisticTasks)
            {
                if (task.Value.GetTaskState() != LogisticData.TaskState.NotAttributed)
                {
                    if (task.Value.GetWorldObjectToMove().GetId() == _worldObject.GetId())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void AddDroneStation(MachineDroneStation _machineDroneStation)
        {
            if (!allDroneStations.Contains(_machineDroneStation))
            {
                allDroneStations.Add(_machineDroneStation);
            }
        }
        public void RemoveDroneStation(MachineDroneStation _machineDroneStation)
        {
            allDroneStations.Remove(_machineDroneStation);
        }

        public void SetDronesMapVisibility(bool _show)
        {
            isMapActivated = _show;
            foreach (Drone drone in droneFleet)
            {
                drone.SetMapMarkerVisibility(_show);
            }
        }

        /// <summary>
        /// Returns the live dictionary itself, so changes made by the caller affect planning.
        /// </summary>
        public Dictionary<int, LogisticTask> GetAllCurrentTasks()
        {
            return allLogisticTasks;
        }

        /// <summary>
        /// Docked drones from every station plus the drones in flight in the fleet list.
        /// </summary>
        public int GetDronesInLogistics()
        {
            int totalDrones = 0;
            foreach (MachineDroneStation station in allDroneStations)
            {
                totalDrones += station.GetNumberOfDronesInStation();
            }
            totalDrones += droneFleet.Count;

            return totalDrones;
        }
    }
}
