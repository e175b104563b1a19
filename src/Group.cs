/*
 * Runtime form of a GroupData asset. The protected constructor copies the asset's id, prefab,
 * icon, inventory size, crafter visibility and trade data into fields and builds the unlock
 * conditions, and getters expose them. The constructor does not set the recipe, which stays null
 * until SetRecipe is called, and global unlock status is asked of GroupsHandler on every call
 * rather than stored.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class Group
    {
        private Sprite image;
        public string id { get; set; }
        private Recipe recipe;
        private GameObject associatedGameObject;
        private UnlockingInfos unlockingInfos;
        private int inventorySize;
        private bool hideInCrafter;

        private DataConfig.TradeCategory tradeCategory;
        private int tradeValue;

        protected Group(GroupData _groupData)
        {
            // id has a public setter, so unlike the other copied values it can be changed after
            // construction.
            id = _groupData.id;
            associatedGameObject = _groupData.associatedGameObject;
            image = _groupData.icon;
            // A terraform stage takes precedence; when one is set, unlockingWorldUnit and
            // unlockingValue are ignored.
            if (_groupData.terraformStageUnlock != null)
            {
                unlockingInfos = new UnlockingInfos(_groupData.terraformStageUnlock);
            }
            else
            {
                unlockingInfos = new UnlockingInfos(_groupData.unlockingWorldUnit, _groupData.unlockingValue);
            }
            // The blueprint flag is only set when an UnlockingHandler is registered; otherwise
            // UnlockingInfos keeps whatever its constructor defaulted to.
            if (Managers.GetManager<UnlockingHandler>() != null)
            {
                unlockingInfos.SetIsUnlockedViaBlueprint(Managers.GetManager<UnlockingHandler>().GetHasToBeUnlockedViaBlueplrint(_groupData));
            }
            inventorySize = _groupData.inventorySize;
            hideInCrafter = _groupData.hideInCrafter;
            tradeCategory = _groupData.tradeCategory;
            tradeValue = _groupData.tradeValue;
        }

        public Sprite GetImage()
        {
            return image;
        }
        public string GetId()
        {
            return id;
        }
        public GameObject GetAssociatedGameObject() {
            return associatedGameObject;
        }
        public Recipe GetRecipe() {
            return recipe;
        }
        public UnlockingInfos GetUnlockingInfos()
        {
            return unlockingInfos;
        }
        public int GetInventorySize()
        {
            return inventorySize;
        }
        public bool GetIsGloballyUnlocked()
        {
            return GroupsHandler.IsGloballyUnlocked(this);
        }
        public bool GetHideInCrafter()
        {
            return hideInCrafter;
        }
        public DataConfig.TradeCategory GetTradeCategory() 
        {
            return tradeCategory;
        }
        public int GetTradeValue() 
        {
            return tradeValue; 
        }

        public void SetRecipe(Recipe _recipe)
        {
            recipe = _recipe;
        }

    }
}
