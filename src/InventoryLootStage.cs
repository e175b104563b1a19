/*
 * Asset holding five loot tiers for one terraform stage. GetLoot rolls a number, picks a tier from
 * fixed thresholds, then picks a uniform item from that tier's list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    [CreateAssetMenu(fileName = "InventoryLootStage", menuName = "Planet Crafter/InventoryLootStage")]
    public class InventoryLootStage : ScriptableObject
    {
        public TerraformStage terraStage;
        public List<GroupData> commonItems;
        public List<GroupData> unCommonItems;
        public List<GroupData> rareItems;
        public List<GroupData> veryRareItems;
        public List<GroupData> ultraRareItems;
        
        /// <summary>
        /// Private and not serialized, so these odds are set in code rather than in the asset.
        /// </summary>
        private float chanceUnCommon = 40;
        private float chanceRare = 25;
        private float chanceVeryRare = 8;
        private float chanceUltraRare = 2.5f;
        private float boostedMultiplier = 3;


        public TerraformStage GetTerraformStage()
        {
            return terraStage;
        }

        public GroupData GetLoot(bool _isBoosted = false)
        {
            // Thresholds are cumulative: below 2.5 is ultra rare, below 8 very rare, below 25
            // rare, below 40 uncommon, else common, giving 2.5%, 5.5%, 17%, 15% and 60%. Boosting
            // divides the roll by 3, so its maximum is 33.3 and common never drops; roll 60
            // becomes 20, a rare. Each tier chosen needs at least one entry.
            float randomValue = Random.Range(0f, 100f);
            if (_isBoosted)
            {
                randomValue = randomValue / boostedMultiplier;
            }
            GroupData chosenGroup = null;
            if (randomValue < chanceUltraRare)
            {
                chosenGroup = ultraRareItems[Random.Range(0, ultraRareItems.Count)];
            } else if (randomValue < chanceVeryRare)
            {
                chosenGroup = veryRareItems[Random.Range(0, veryRareItems.Count)];
            } else if (randomValue < chanceRare)
            {
                chosenGroup = rareItems[Random.Range(0, rareItems.Count)];
            } else if (randomValue < chanceUnCommon)
            {
                chosenGroup = unCommonItems[Random.Range(0, unCommonItems.Count)];
            }
            else
            {
                chosenGroup = commonItems[Random.Range(0, commonItems.Count)];
            }
            return chosenGroup;
        }

    }
}
