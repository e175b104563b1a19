/*
 * Holds the runtime form of an item group. The constructor copies each setting from a
 * GroupDataItem into private fields, and the getters return them unchanged. The per-unit
 * multipliers are gathered into a dictionary keyed by world unit type, so callers can ask for any
 * unit by its enum value. The growable and unlock links are kept as data references and are turned
 * into live groups only when asked for, by looking up their id through GroupsHandler. Those two
 * getters therefore need GroupsHandler.SetAllGroups to have run first.
 */
using System.Collections.Generic;
using System.Linq;
using Unity.Mathematics;
using UnityEngine;
using System;

namespace SpaceCraft
{
    public class GroupItem : Group
    {
        private DataConfig.UsableType usableType;
        private DataConfig.EquipableType equipableType;
        private DataConfig.ItemCategory itemCategory;
        private DataConfig.ItemSubCategory itemSubCategory;
        private List<DataConfig.CraftableIn> craftableInList;

        private GroupDataItem growableGroup;
        private GroupData unlocksGroup;
        private EffectOnPlayer effectOnPlayer;

        public int value;
        private float chanceToSpawn;

        /// <summary>
        /// Filled in the constructor with exactly seven entries, one for each unit type read from
        /// the data. GetGroupUnitMultiplier returns 0 for any other key.
        /// </summary>
        private Dictionary<DataConfig.WorldUnitType, float> unitsMultipliers = new Dictionary<DataConfig.WorldUnitType, float>();

        private bool cantBeDestroyed;
        private bool cantBeRecycled;
        private bool canBePickedUpFromWorldByDrones;

        private DataConfig.LogisticDisplayType displayInLogisticType;

        public GroupItem(GroupDataItem _groupItemData) : base(_groupItemData)
        {
            craftableInList = _groupItemData.craftableInList;
            equipableType = _groupItemData.equipableType;
            usableType = _groupItemData.usableType;
            itemCategory = _groupItemData.itemCategory;
            itemSubCategory = _groupItemData.itemSubCategory;
            value = _groupItemData.value;

            growableGroup = _groupItemData.growableGroup;
            unlocksGroup = _groupItemData.unlocksGroup;
            effectOnPlayer = _groupItemData.effectOnPlayer;

            chanceToSpawn = _groupItemData.chanceToSpawn;

            cantBeDestroyed = _groupItemData.cantBeDestroyed;
            cantBeRecycled = _groupItemData.cantBeRecycled;
            displayInLogisticType = _groupItemData.displayInLogisticType;
            canBePickedUpFromWorldByDrones = _groupItemData.canBePickedUpFromWorldByDrones;

            // Each multiplier is stored even when its data value is 0, so these seven keys are
            // always present after construction.
            unitsMultipliers[DataConfig.WorldUnitType.Oxygen] = _groupItemData.unitMultiplierOxygen;
            unitsMultipliers[DataConfig.WorldUnitType.Pressure] = _groupItemData.unitMultiplierPressure;
            unitsMultipliers[DataConfig.WorldUnitType.Heat] = _groupItemData.unitMultiplierHeat;
            unitsMultipliers[DataConfig.WorldUnitType.Energy] = _groupItemData.unitMultiplierEnergy;
            unitsMultipliers[DataConfig.WorldUnitType.Plants] = _groupItemData.unitMultiplierPlants;
            unitsMultipliers[DataConfig.WorldUnitType.Insects] = _groupItemData.unitMultiplierInsects;
            unitsMultipliers[DataConfig.WorldUnitType.Animals] = _groupItemData.unitMultiplierAnimals;
        }

        public int GetGroupValue()
        {
            return value;
        }

        public DataConfig.EquipableType GetEquipableType()
        {
            return equipableType;
        }
        public DataConfig.UsableType GetUsableType()
        {
            return usableType;
        }
        public DataConfig.ItemCategory GetItemCategory() 
        { 
            return itemCategory; 
        }
        public DataConfig.ItemSubCategory GetItemSubCategory()
        {
            return itemSubCategory;
        }

        /// <summary>
        /// A plain membership test on the data's list, so the same identifier listed twice makes no
        /// difference.
        /// </summary>
        public bool CanBeCraftedIn(DataConfig.CraftableIn _craftableIdentifier)
        {
            return craftableInList.Contains(_craftableIdentifier);
        }

        public float GetGroupUnitMultiplier(DataConfig.WorldUnitType _unitId)
        {
            // Guards the lookup so that a unit type missing from the dictionary returns 0 instead
            // of throwing KeyNotFoundException. For example, Oxygen returns its data value, while
            // any unit type not set in the constructor returns 0.
            if(!unitsMultipliers.ContainsKey(_unitId))
            {
                return 0;
            }
            return unitsMultipliers[_unitId];
        }

        public GroupItem GetGrowableGroup()
        {
            if(growableGroup == null)
            {
                return null;
            }
            // Resolves the stored data's id into the live registered group. The cast requires that
            // id to name a GroupItem. An id missing from the registry makes GetGroupViaId report a
            // critical error and return null, and the cast then also yields null.
            return (GroupItem)GroupsHandler.GetGroupViaId(growableGroup.id);
        }
        public Group GetUnlocksGroup()
        {
            if(unlocksGroup == null)
            {
                return null;
            }
            // Uses the same id lookup as GetGrowableGroup but without a cast, so the unlocked
            // group may be any kind of Group.
            return GroupsHandler.GetGroupViaId(unlocksGroup.id);
        }

        public EffectOnPlayer GetEffectOnPlayer()
        {
            return effectOnPlayer;
        }

        public float GetChanceToSpawn()
        {
            return chanceToSpawn;
        }

        public bool GetCantBeDestroyed()
        {
            return cantBeDestroyed;
        }
        public bool GetCantBeRecycled()
        {
            return cantBeRecycled;
        }
        public bool GetCanBePickedUpFromWorldByDrones()
        {
            return canBePickedUpFromWorldByDrones;
        }
        public DataConfig.LogisticDisplayType GetLogisticDisplayType()
        {
            return displayInLogisticType;
        }
    }
}
