/*
 * Turns the first item in the parent container into its recipe ingredients, dropped inside the
 * craftSpawn collider's bounds. A cage object is shown during the action and hidden 1.5 seconds
 * later by a delayed DisableCage call; it is also hidden at Start. Items with no ingredients, or
 * marked as not recyclable, are dropped back unchanged. In every case where an item is found, the
 * original leaves the inventory.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SpaceCraft
{
    public class ActionRecycle : Actionnable
    {
        public Collider craftSpawn;
        public GameObject tempCage;

        void Start()
        {
            // Hides the cage before the shared Start logic runs, so the cage begins hidden.
            DisableCage();
            base.Start();
        }

        public override void OnAction()
        {
            tempCage.SetActive(true);
            Inventory inventory = GetComponentInParent<InventoryAssociated>().GetInventory();
            if (inventory.GetInsideWorldObjects().Count == 0)
            {
                return;
            }
            // Only the first item is handled per action, so a container with several items needs
            // one action per item.
            WorldObject objectToSend = inventory.GetInsideWorldObjects()[0];
            List<Group> ingredients = objectToSend.GetGroup().GetRecipe().GetIngredientsGroupInRecipe();
            if (ingredients.Count == 0)
            {
                // Spawn himself if no ingredient int recipe
                WorldObjectsHandler.CreateAndDropOnFloor(objectToSend.GetGroup(), craftSpawn.transform.position);
            }
            else if (((GroupItem)objectToSend.GetGroup()).GetCantBeRecycled())
            {
                // Return object if it shouldn't be recycled
                WorldObjectsHandler.CreateAndDropOnFloor(objectToSend.GetGroup(), craftSpawn.transform.position);
            }
            else
            {
                // Or spawn ingredients one by one
                foreach (Group group in ingredients)
                {
                    // Each ingredient gets its own random point in the bounds: a three-ingredient
                    // recipe drops three objects at three independent positions.
                    Vector3 position = new Vector3(
                        Random.Range(craftSpawn.bounds.min.x, craftSpawn.bounds.max.x),
                        Random.Range(craftSpawn.bounds.min.y, craftSpawn.bounds.max.y),
                        Random.Range(craftSpawn.bounds.min.z, craftSpawn.bounds.max.z)
                        );
                    WorldObjectsHandler.CreateAndDropOnFloor(group, position, 0.6f);
                }
            }

            // Remove from this inventory
            inventory.RemoveItem(objectToSend);
            // Invoke finds DisableCage by its string name, so the two must stay in step.
            Invoke("DisableCage", 1.5f);
            base.OnAction();
        }

        public override void OnHover()
        {
            hudHandler.DisplayCursorText("UI_action_recycle", 0f, "");
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            hudHandler.CleanCursorTextIfCode("UI_action_recycle");
            base.OnHoverOut();
        }
        private void OnDestroy()
        {
            hudHandler.CleanCursorTextIfCode("UI_action_recycle");
        }

        private void DisableCage()
        {
            tempCage.SetActive(false);
        }

    }
}
