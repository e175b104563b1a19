/*
 * Inspector settings read by InventoryFromScene: when randomized mineables are on, the inventory
 * grows by increaseSize and each listed group is rolled once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class InventoryLootDependingOnGameSettings: MonoBehaviour
    {
        public bool activateOnRandomizeOres;
        public int increaseSize;
        public List<GroupData> groupsToAddRandomly;
        /// <summary>
        /// Percent, compared against a roll of 0 to 99 by InventoryFromScene.
        /// </summary>
        public int chanceForEachGroup;


        public int GetIncreaseSize()
        {
            return increaseSize;
        }

        public List<GroupData> GetAddedGroups()
        {
            return groupsToAddRandomly;
        }

        public int GetChanceForEachTimeGroup()
        {
            return chanceForEachGroup;
        }

        public bool GetActivateOnRandomizeOres()
        {
            return activateOnRandomizeOres;
        }

    }
}
