/*
 * Shows logistics totals. On open it fills the supply and demand grids, counting for each group
 * how many inventories list it. For example, two inventories supplying iron and one supplying iron
 * and ice give iron 3 and ice 1. A loop then rebuilds the drone grid every second with three
 * lines: drones in logistics, tasks in the ToSupply state, and tasks in the ToDemand state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class UiWindowLogistics : UiWindow
    {
        public List<GroupData> dronesGroups;
        public GridLayoutGroup gridDrones;
        public GameObject groupLineGameObject;
        public GridLayoutGroup gridSupply;
        public GridLayoutGroup gridDemand;

        private LogisticManager logisticManager;

        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Logistics;
            return uiIdentifier;
        }

        public override void OnOpen()
        {
            logisticManager = Managers.GetManager<LogisticManager>();

            // Both grids are built once per open; only the drone grid is refreshed over time.
            SetLogisticsList(true, gridSupply, logisticManager.GetSupplyInventories());
            SetLogisticsList(false, gridDemand, logisticManager.GetDemandInventories());

            StartCoroutine(UpdateCurrentTaskNumber(1));
        }

        private void SetLogisticsList(bool _isSupply, GridLayoutGroup _grid, List<Inventory> _inventories)
        {
            // Old lines are removed first, so reopening does not duplicate them.
            GameObjects.DestroyAllChildren(_grid.gameObject, false);

            Dictionary<Group, int> inventoriesFilled = new Dictionary<Group, int>();
            string lineLabel = _isSupply ? Localization.GetLocalizedString("Logistic_menu_supply") : Localization.GetLocalizedString("Logistic_menu_demand");
            foreach (Inventory inventory in _inventories)
            {
                // The same inventory entity gives its supply or demand groups depending on the
                // flag, so one method serves both grids.
                foreach (Group group in _isSupply ? inventory.GetLogisticEntity().GetSupplyGroups() : inventory.GetLogisticEntity().GetDemandGroups())
                {
                    if (inventoriesFilled.ContainsKey(group))
                    {
                        inventoriesFilled[group]++;
                    }
                    else
                    {
                        inventoriesFilled[group] = 1;
                    }
                }
            }

            // Each distinct group gets one line, in dictionary order.
            foreach(KeyValuePair<Group, int> item in inventoriesFilled)
            {
                GameObject instantiatedLine = Instantiate(groupLineGameObject, _grid.transform);
                instantiatedLine.GetComponent<UiGroupLine>().SetValues(item.Key, item.Value, lineLabel);
            }
        }

        private IEnumerator UpdateCurrentTaskNumber(float timeRepeat)
        {
            while (true)
            {
                // The first drone data entry provides the icon group for all three drone lines.
                Group droneGroup = GroupsHandler.GetGroupViaId(dronesGroups[0].id);

                // The grid is rebuilt every tick, so the counts always come from the manager's
                // current state.
                GameObjects.DestroyAllChildren(gridDrones.gameObject, false);

                int dronesInLogistics = logisticManager.GetDronesInLogistics();
                GameObject instantiatedLine1 = Instantiate(groupLineGameObject, gridDrones.transform);
                instantiatedLine1.GetComponent<UiGroupLine>().SetValues(droneGroup, dronesInLogistics, "", "t1");

                Dictionary<int, LogisticTask> allCurrentTasks = logisticManager.GetAllCurrentTasks();
                int supplyTasks = 0;
                int demandTasks = 0;
                // Tasks in any other state are counted in neither total.
                foreach (KeyValuePair<int, LogisticTask> task in allCurrentTasks)
                {
                    if (task.Value.GetTaskState() == LogisticData.TaskState.ToSupply)
                    {
                        supplyTasks++;
                    }
                    else if(task.Value.GetTaskState() == LogisticData.TaskState.ToDemand)
                    {
                        demandTasks++;
                    }
                }
                GameObject instantiatedLineToSupply = Instantiate(groupLineGameObject, gridDrones.transform);
                instantiatedLineToSupply.GetComponent<UiGroupLine>().SetValues(droneGroup, supplyTasks, Localization.GetLocalizedString("Logistic_menu_supply"), "t1");
                GameObject instantiatedLineToDemand = Instantiate(groupLineGameObject, gridDrones.transform);
                instantiatedLineToDemand.GetComponent<UiGroupLine>().SetValues(droneGroup, demandTasks, Localization.GetLocalizedString("Logistic_menu_demand"), "t1");

                yield return new WaitForSeconds(timeRepeat);
            }
        }
    }
}
