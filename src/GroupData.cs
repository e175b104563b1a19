/*
 * Scriptable asset holding the static definition of a group. PanelsResources, for one, passes its
 * id to GroupsHandler to fetch the matching runtime group.
 */
namespace SpaceCraft 
{
    using System.Collections.Generic;
    using UnityEngine;
    
    public class GroupData: ScriptableObject
    {
        public string id;
        public GameObject associatedGameObject;
        public Sprite icon;
        public List<GroupDataItem> recipeIngredients;
        public bool hideInCrafter;
        [Tooltip("Terraformation = 0 : unlocked from start. Null = not unlocked from start (could be from blueprint, or story event)")]
        public DataConfig.WorldUnitType unlockingWorldUnit;
        public float unlockingValue;
        public TerraformStage terraformStageUnlock;
        public DataConfig.TradeCategory tradeCategory;
        public int tradeValue;

        [Header("Inventory")]
        public int inventorySize;
    }
}
