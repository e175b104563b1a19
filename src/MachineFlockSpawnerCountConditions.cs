using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    /// <summary>
    /// MachineFlockSpawnerCountConditions allows you to change the flock number of spawn according to the sub category of the item used
    /// </summary>
    public class MachineFlockSpawnerCountConditions : MonoBehaviour
    {
        /// <summary>
        /// Pairs with countForCategories by position; the two lists must be the same length.
        /// </summary>
        public List<DataConfig.ItemSubCategory> subCategories;
        public List<int> countForCategories;

        public List<DataConfig.ItemSubCategory> GetSubCategories()
        {
            return subCategories;
        }

        public List<int> GetCountForCategories()
        {
            return countForCategories;
        }
    }
}
