/*
 * Destroys all items in the parent inventory when activated, shakes the camera to confirm, and
 * shows a cursor hint while hovered.
 */
namespace SpaceCraft
{
    public class ActionDestroyInventory : Actionnable
    {

        public override void OnAction()
        {
            Inventory inventory = GetComponentInParent<InventoryAssociated>().GetInventory();
            // An empty inventory ends here, so there is no shake and no base action.
            if (inventory.GetInsideWorldObjects().Count == 0) return;
            inventory.DestroyAllItemsInside();
            // Shake values are passed straight to the camera shake component.
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerCameraShake().SetShaking(true, 0.06f , 0.2f);
            base.OnAction();
        }

        public override void OnHover()
        {
            hudHandler.DisplayCursorText("UI_action_destroy_inventory", 0);
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            hudHandler.CleanCursorTextIfCode("UI_action_destroy_inventory");
            base.OnHoverOut();
        }

        void OnDestroy()
        {
            // Removes the hover text in case the object is destroyed while it is still shown.
            hudHandler.CleanCursorTextIfCode("UI_action_destroy_inventory");
        }

    }
}
