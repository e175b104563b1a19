/*
 * Generates the starting contents of a scene-placed container as a list of groups. Fixed groups
 * come first, then each optional group rolled on its own, then terraform-stage loot from
 * InventoryLootHandler, then extra groups when the randomize-mineables setting is on; the list is
 * finally cut to the inventory size. GetSize turns an unset size into 10 and stores it, and
 * GetGeneratedGroups can grow size and rewrite terraStageLootAdded, so a second call starts from
 * changed values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    [RequireComponent(typeof(WorldUniqueId))]
    [RequireComponent(typeof(InventoryAssociated))]
    public class InventoryFromScene : MonoBehaviour
    {
        [SerializeField] private int size;

        [SerializeField] private List<GroupData> everyTimeGroups = null;

        [SerializeField][Range(1,100)] private int chanceForEachGroup;
        [SerializeField] private List<GroupData> someTimesGroups = null;
        [SerializeField][Tooltip("Will add X loot depeding on terrastage")] private int terraStageLootAdded = 0;
        [SerializeField][Tooltip("If checked, rere loot will have more chance to drop")] private bool boostedLoot = false;

        public int GetInventoryGeneratedId()
        {
            return GetComponent<WorldUniqueId>().GetWorldUniqueId();
        }

        /// <summary>
        /// A size of 0 counts as unset: it becomes 10 and is stored back into the field.
        /// </summary>
        public int GetSize()
        {
            if(size == 0)
            {
                size = 10;
            }
            return size;
        }

        public List<Group> GetGeneratedGroups()
        {
            List<Group> generatedGroups = new List<Group>();
            foreach (GroupData g in everyTimeGroups)
            {
                if(g == null)
                {
                    continue;
                }
                generatedGroups.Add(GroupsHandler.GetGroupViaId(g.id));
            }

            foreach (GroupData g in someTimesGroups)
            {
                if(g == null)
                {
                    continue;
                }
                // Random.Range with ints returns 0 to 99, and a group is kept when the roll is
                // below the chance. With a chance of 30, rolls 0 to 29 pass, a 30% odds; 100
                // always passes.
                if(chanceForEachGroup <= Random.Range(0, 100))
                {
                    continue;
                }
                generatedGroups.Add(GroupsHandler.GetGroupViaId(g.id));
            }

            if (terraStageLootAdded > 0)
            {
                InventoryLootHandler inventoryLootHandler = Managers.GetManager<InventoryLootHandler>();
                // We add or remove a piece of terraStages given : [-1, terraSTageAdded, +1]
                terraStageLootAdded = Random.Range(0, 100) > 50 ? terraStageLootAdded + 1 : terraStageLootAdded;
                // A roll above 50 happens for 51 to 99, 49 times in 100, so two independent flips
                // leave the count raised by one, lowered by one or unchanged. The field itself is
                // overwritten, so later calls start from the new count.
                terraStageLootAdded = Random.Range(0, 100) > 50 ? terraStageLootAdded - 1 : terraStageLootAdded;
                for (int i = 0; i < terraStageLootAdded; i++)
                {
                    // A null pick is skipped, so fewer loot items than the count can be added.
                    GroupData chosenGroup = inventoryLootHandler.GetLootDepedingOnTerraStage(boostedLoot);
                    if(chosenGroup == null)
                    {
                        continue;
                    }
                    generatedGroups.Add(GroupsHandler.GetGroupViaId(chosenGroup.id));
                }
            }

            InventoryLootDependingOnGameSettings inventoryLootDependingOnGameSettings = GetComponent<InventoryLootDependingOnGameSettings>();
            if(inventoryLootDependingOnGameSettings != null)
            {
                if(inventoryLootDependingOnGameSettings.GetActivateOnRandomizeOres())
                {
                    if (Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetRandomizeMineables())
                    {
                        // Size grows before the final cut, so the extra groups have room to
                        // survive it.
                        size += inventoryLootDependingOnGameSettings.GetIncreaseSize();
                        foreach (GroupData g in inventoryLootDependingOnGameSettings.GetAddedGroups())
                        {
                            if(g == null)
                            {
                                continue;
                            }
                            if(inventoryLootDependingOnGameSettings.GetChanceForEachTimeGroup() <= Random.Range(0, 100))
                            {
                                continue;
                            }
                            generatedGroups.Add(GroupsHandler.GetGroupViaId(g.id));
                        }

                    }
                }
            }


            // The cut keeps the earliest entries, so fixed groups outlast random ones. Example:
            // size 10 with 12 groups drops the last 2.
            if(generatedGroups.Count > GetSize())
            {
                generatedGroups.RemoveRange(GetSize(), generatedGroups.Count - GetSize());
            }
            return generatedGroups;

        }
    }
}
