/*
 * Extends Group for buildable items with per-world-unit generation rates, placement and category
 * data, and an optional next tier. Rates live in a dictionary filled for seven unit types, and
 * multipliers scale them in place. The next tier is kept as data and turned into a Group by id
 * only when it is first requested.
 */
using System.Collections.Generic;

namespace SpaceCraft
{
    public class GroupConstructible :Group
    {
        private bool rotationFixed;
        private DataConfig.GroupCategory groupCategory;
        /// <summary>
        /// Filled for Oxygen, Pressure, Heat, Energy, Plants, Insects and Animals; Biomass gets no
        /// key, so it reads as 0 and ignores multipliers.
        /// </summary>
        private Dictionary<DataConfig.WorldUnitType, float> unitsGenerations = new Dictionary<DataConfig.WorldUnitType, float>();
        private DataConfig.WorldUnitType worldUnitMultiplied;

        private GroupData nextTierGroupData;
        private Group nextTierGroup;

        public GroupConstructible(GroupDataConstructible _groupConstructibleData): base(_groupConstructibleData)
        {
            unitsGenerations[DataConfig.WorldUnitType.Oxygen] = _groupConstructibleData.unitGenerationOxygen;
            unitsGenerations[DataConfig.WorldUnitType.Pressure] = _groupConstructibleData.unitGenerationPressure;
            unitsGenerations[DataConfig.WorldUnitType.Heat] = _groupConstructibleData.unitGenerationHeat;
            unitsGenerations[DataConfig.WorldUnitType.Energy] = _groupConstructibleData.unitGenerationEnergy;
            unitsGenerations[DataConfig.WorldUnitType.Plants] = _groupConstructibleData.unitGenerationPlants;
            unitsGenerations[DataConfig.WorldUnitType.Insects] = _groupConstructibleData.unitGenerationInsects;
            unitsGenerations[DataConfig.WorldUnitType.Animals] = _groupConstructibleData.unitGenerationAnimals;
            groupCategory = _groupConstructibleData.groupCategory;
            rotationFixed = _groupConstructibleData.rotationFixed;
            worldUnitMultiplied = _groupConstructibleData.worlUnitMultiplied;
            nextTierGroupData = _groupConstructibleData.nextTierGroup;
        }

        public float GetGroupUnitGeneration(DataConfig.WorldUnitType _unitId)
        {
            if (!unitsGenerations.ContainsKey(_unitId))
                return 0;

            return unitsGenerations[_unitId];
        }
        public void AddMultiplierToGroupUnitGeneration(DataConfig.WorldUnitType _unitId, float _newUnitGeneration)
        {
            // Multipliers compound and are never undone: a rate of 2 multiplied by 1.5 twice
            // becomes 4.5, and a rate of 0 stays 0.
            if (unitsGenerations.ContainsKey(_unitId))
                unitsGenerations[_unitId] *= _newUnitGeneration;
        }

        public bool GetRotationFixed()
        {
            return rotationFixed;
        }

        public DataConfig.GroupCategory GetGroupCategory()
        {
            return groupCategory;
        }
        public DataConfig.WorldUnitType GetWorldUnitMultiplied()
        {
            return worldUnitMultiplied;
        }
        public Group GetNextTierGroup() {
            if (nextTierGroupData == null) { return null; }
            // Cached after a successful lookup; if GroupsHandler returns null the field stays null
            // and the lookup is retried on the next call.
            nextTierGroup = nextTierGroup == null ? GroupsHandler.GetGroupViaId(nextTierGroupData.id) : nextTierGroup;
            return nextTierGroup;
        }
    }
}
