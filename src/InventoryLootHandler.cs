/*
 * Picks one loot group for the world's current terraforming progress from an ordered list of loot
 * stages.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class InventoryLootHandler : MonoBehaviour
    {
        public List<InventoryLootStage> lootTerraStages;
        WorldUnitsHandler worldUnitsHandler;

        private void Start()
        {
            worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
        }

        /// <summary>
        /// Keeps the last stage passing IsWorldValuesAreBetweenStages and stops at the first that
        /// fails, so the first entry must pass for any stage to be chosen. Start must have run to
        /// set worldUnitsHandler.
        /// </summary>
        public GroupData GetLootDepedingOnTerraStage(bool _boostedLoot)
        {
            InventoryLootStage chosenLootStage = null;
            foreach (InventoryLootStage inventoryLootStage in lootTerraStages)
            {
                if(!worldUnitsHandler.IsWorldValuesAreBetweenStages(inventoryLootStage.GetTerraformStage(), null))
                {
                    break;
                }
                if(inventoryLootStage != null)
                {
                    chosenLootStage = inventoryLootStage;
                }
            }

            return chosenLootStage.GetLoot(_boostedLoot);
        }

    }
}
