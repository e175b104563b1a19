/*
 * Holds materials, prefabs and icon sprites assigned in the inspector, and hands them out through
 * getters. The icon lookups are built lazily. On the first icon request, each pair of parallel
 * lists (keys and sprites, matched by index) becomes a dictionary, and later calls reuse it. For
 * an item group, the category icon is tried first and the subcategory icon is the fallback. Groups
 * that are not GroupItem get null.
 */
using static SpaceCraft.DataConfig;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class VisualsResourcesHandler : MonoBehaviour
    {
        [HeaderAttribute("Materials")]
        public Material hoverMinableMaterial;
        public Material ghostMaterial;
        public Material ghostMaterialError;
        public Material droneOnCollisionMaterial;
        public Material constructionMaterial;
        public Material deconstructionMaterial;
        public GameObject inventoryBlock;
        public GameObject inventoryDisplayer;

        [HeaderAttribute("World unit icons")]
        public List<WorldUnitType> unitTypes;
        public List<Sprite> unitSprites;
        /// <summary>
        /// Null until the first GetUnitSprite call, when InitIcons builds it.
        /// </summary>
        private Dictionary<WorldUnitType, Sprite> unitsIcons;

        [HeaderAttribute("Item category icons")]
        public List<ItemCategory> itemCategories;
        public List<Sprite> itemCategoriesSprites;
        private Dictionary<ItemCategory, Sprite> itemCategoriesIcons;

        [HeaderAttribute("Item subcategory icons")]
        public List<ItemSubCategory> itemSubCategories;
        public List<Sprite> itemSubCategoriesSprites;
        private Dictionary<ItemSubCategory, Sprite> itemSubCategoriesIcons;

        // #############################################################################################
        // ######################################## MATERIALS ##########################################
        // #############################################################################################

        public Material GetHoverMinableMaterial() { return hoverMinableMaterial; }
        public Material GetGhostMaterial() { return ghostMaterial; }
        public Material GetGhostMaterialError() { return ghostMaterialError; }
        public Material GetConstructionMaterial() { return constructionMaterial; }
        public Material GetDeconstructionMaterial() { return deconstructionMaterial; }
        public Material GetDroneOnCollisionMaterial() { return droneOnCollisionMaterial; }
        public GameObject GetInventoryBlock() { return inventoryBlock; }
        public GameObject GetInventoryDisplayer() { return inventoryDisplayer; }
        // #############################################################################################
        // ######################################## ICONS ##############################################
        // #############################################################################################

        // WORLD UNITS
        private void InitIcons()
        {
            if (unitsIcons != null) return;
            unitsIcons = new Dictionary<WorldUnitType, Sprite>();
            // The indexer overwrites rather than throwing like Add, so a unit type listed twice
            // keeps the sprite of its last entry.
            for (int i = 0; i < unitTypes.Count; i++) unitsIcons[unitTypes[i]] = unitSprites[i];
        }
        public Sprite GetUnitSprite(WorldUnitType _worldUnitType)
        {
            InitIcons();
            // A unit type missing from unitTypes has no key, and the dictionary indexer throws
            // KeyNotFoundException.
            return unitsIcons[_worldUnitType];
        }
        // ITEM CATEGORIES
        private void InitItemCategoriesIcons()
        {
            // Only the category dictionary is checked because both dictionaries are built together
            // in this one call, so a non-null category map means the subcategory map exists too.
            if (itemCategoriesIcons != null) return;
            itemCategoriesIcons = new Dictionary<ItemCategory, Sprite>();
            for (int i = 0; i < itemCategories.Count; i++) itemCategoriesIcons[itemCategories[i]] = itemCategoriesSprites[i];
            itemSubCategoriesIcons = new Dictionary<ItemSubCategory, Sprite>();
            for (int i = 0; i < itemSubCategories.Count; i++) itemSubCategoriesIcons[itemSubCategories[i]] = itemSubCategoriesSprites[i];
        }
        public Sprite GetGroupItemCategoriesSprite(Group _group)
        {
            InitItemCategoriesIcons();
            if (_group is GroupItem == false) return null;
            GroupItem groupItem = (GroupItem)_group;
            ItemCategory itemCategoryCurrent = groupItem.GetItemCategory();
            // The ContainsKey guard turns an unmapped category into null instead of an exception,
            // and null leads to the subcategory lookup below.
            Sprite itemCategorySprite = itemCategoriesIcons.ContainsKey(itemCategoryCurrent) ? itemCategoriesIcons[itemCategoryCurrent] : null;
            // A category mapped to an unassigned sprite slot also compares null here, so it falls
            // through to the subcategory as well.
            if (itemCategorySprite != null) return itemCategorySprite;
            ItemSubCategory subCategoryCurrent = groupItem.GetItemSubCategory();
            // With neither a category nor a subcategory icon, the caller gets null.
            if (itemSubCategoriesIcons.ContainsKey(subCategoryCurrent) == false) return null;
            return itemSubCategoriesIcons[subCategoryCurrent];
        }
    }
}
