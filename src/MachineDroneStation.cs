/*
 * Turns an object into a drone station that keeps drones in an inventory and releases them while
 * logistics has unassigned tasks. SetDroneStationInventory activates it: it stores the inventory,
 * resolves drone groups from droneGroupsData ids, registers with LogisticManager, and starts a
 * 0.25-second loop. Each tick releases one drone when the flag set through
 * LogisticsHasNonAttributedTasks is true. OnDestroy unregisters the station from the manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{

    public class MachineDroneStation : MonoBehaviour
    {
        public List<GroupData> droneGroupsData;
        private List<Group> dronesGroups = new List<Group>();

        public AudioSource soundOnEnter;
        public AudioSource soundOnRelease;

        private Inventory inventory;

        private bool logisticsNeedDrones = false;


        public void SetDroneStationInventory(Inventory _inventory)
        {
            // Disabling the component stops Update calls but not the coroutine started below,
            // which keeps running.
            enabled = false;

            inventory = _inventory;

            // Groups are appended, so this expects one call per station.
            foreach (var groupData in droneGroupsData)
            {
                dronesGroups.Add(GroupsHandler.GetGroupViaId(groupData.id));
            }
            Managers.GetManager<LogisticManager>().AddDroneStation(this);
            StartCoroutine(ReleaseDroneIfNeeded(0.25f));
        }

        IEnumerator ReleaseDroneIfNeeded(float timeRepeat)
        {
            while (true)
            {
                if(logisticsNeedDrones)
                {
                    // One release per tick caps output at four drones per second.
                    TryToReleaseOneDrone();
                }
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        public void OnDroneEnter()
        {
            soundOnEnter.Play();
        }

        public Inventory GetDroneStationInventory()
        {
            return inventory;
        }

        public void LogisticsHasNonAttributedTasks(bool _hasNonAttributedTasks)
        {
            logisticsNeedDrones = _hasNonAttributedTasks;
        }

        public GameObject TryToReleaseOneDrone()
        {
            // The first inventory item whose group matches any drone group is taken; with none,
            // the method returns null.
            foreach (WorldObject objectInside in inventory.GetInsideWorldObjects())
            {
                foreach (Group droneGroup in dronesGroups)
                {
                    if(objectInside.GetGroup() == droneGroup)
                    {
                        soundOnRelease.Play();
                        inventory.RemoveItem(objectInside, false);
                        
                        //spawn it in the air
                        objectInside.SetPositionAndRotation(gameObject.transform.position + Vector3.up*2, Quaternion.identity);
                        // Returning right after RemoveItem ends the loop before the changed
                        // inventory is enumerated further.
                        return WorldObjectsHandler.InstantiateWorldObject(objectInside, false);
                    }
                }
            }
            return null;
        }

        public int GetNumberOfDronesInStation()
        {
            int count = 0;

            // Counts inventory items whose group matches a drone group, walking the same nested
            // loops as the release search.
            foreach (WorldObject objectInside in inventory.GetInsideWorldObjects())
            {
                foreach (Group droneGroup in dronesGroups)
                {
                    if (objectInside.GetGroup() == droneGroup)
                    {
                        count++;
                    }
                }
            }


            return count;
        }

        private void OnDestroy()
        {
            Managers.GetManager<LogisticManager>().RemoveDroneStation(this);
        }

    }

}
