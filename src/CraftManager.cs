/*
 * Crafts a recipe from the player's backpack, either into the backpack or as an object placed at
 * the crafter's spawn point. A static total counts successful crafts, and SetTotalCraftedObjects
 * restores it from saved data. Both paths allow crafting when the inventory holds the ingredients
 * or free craft is on. They play the crafter animation, create a world object and remove the
 * ingredients, and return true only when a craft actually happened.
 */
namespace SpaceCraft 
{
    using System.Collections.Generic;
    using UnityEngine;

    public static class CraftManager
    {
        /// <summary>
        /// Shared by both craft paths and overwritten whole by SetTotalCraftedObjects, so a later
        /// load replaces any count accumulated before it.
        /// </summary>
        private static int totalCraft;

        public static bool TryToCraftInInventory(ActionCrafter _sourceCrafter, PlayerMainController _playerController, GroupItem groupItem)
        {
            List<Group> recipeGroups = groupItem.GetRecipe().GetIngredientsGroupInRecipe();
            Inventory inventory = _playerController.GetPlayerBackpack().GetInventory();
            bool hasIngredients = inventory.ContainsItems(recipeGroups);

            // free craft
            bool isFreeCraftEnabled = Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetFreeCraft();
            bool canCraft = hasIngredients || isFreeCraftEnabled;

            if (canCraft)
            {
                // Refused only when the inventory is full and either the recipe has no ingredients
                // or free craft is on. A normal craft from a full inventory proceeds, with
                // RemoveItems running before AddItem.
                if (recipeGroups.Count < 1 && inventory.IsFull())
                {
                    Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_InventoryFull", 2f);
                    return false;
                    
                }
                else if ((isFreeCraftEnabled) && inventory.IsFull())
                {
                    Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_InventoryFull", 2f);
                    return false;
                }
                _sourceCrafter.CraftAnimation(groupItem);
                WorldObject worldObject = WorldObjectsHandler.CreateNewWorldObject(groupItem);

                inventory.RemoveItems(recipeGroups);
                inventory.AddItem(worldObject);
                totalCraft++;
            }

            return canCraft;
        }

        /// <summary>
        /// Has no full-inventory check, because the result is placed in the world and not added to
        /// the backpack.
        /// </summary>
        public static bool TryToCraftInWorld(ActionCrafter _sourceCrafter, PlayerMainController _playerController, GroupItem groupItem)
        {
            List<Group> recipeGroups = groupItem.GetRecipe().GetIngredientsGroupInRecipe();
            Inventory inventory = _playerController.GetPlayerBackpack().GetInventory();
            bool hasIngredients = inventory.ContainsItems(recipeGroups);

            // free craft
            bool isFreeCraftEnabled = Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetFreeCraft();
            bool canCraft = hasIngredients || isFreeCraftEnabled;

            if (canCraft)
            {
                 _sourceCrafter.CraftAnimation(groupItem);

                WorldObject worldObject = WorldObjectsHandler.CreateNewWorldObject(groupItem);

                inventory.RemoveItems(recipeGroups);

                worldObject.SetPositionAndRotation(
                    _sourceCrafter.GetSpawnPosition(),
                    new UnityEngine.Quaternion(0f, 0f, 0f, 0f));

                GameObject myGameObject = WorldObjectsHandler.InstantiateWorldObject(worldObject);
                // The new object is given the crafter's craft time as its show delay.
                myGameObject.AddComponent<ShowMeAfterDelay>().SetDelay(_sourceCrafter.GetCraftTime());
                totalCraft++;
            }
            return canCraft;
        }

        public static void SetTotalCraftedObjects(int _totalCraftFromDb)
        {
            totalCraft = _totalCraftFromDb;
        }

        public static int GetTotalCraftedObjects()
        {
            return totalCraft;
        }


    }
}
