/*
 * Opens the group selector window for an auto-crafter or an ore extractor. The window is wired to
 * the parent world object, the player's backpack and the machine's inventory. Awake picks the
 * hover text from the configured flags. OnAction requires both a WorldObjectAssociated and an
 * InventoryAssociated among the parents, then configures the window for the enabled mode.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class ActionGroupSelector : Actionnable
    {
        /// <summary>
        /// Checked before isOreExtractor in Awake, so when both are set the hover text is the
        /// auto-crafter one.
        /// </summary>
        public bool isAutoCrafter;
        public bool isOreExtractor;
        /// <summary>
        /// Ore groups handed to the window in ore extractor mode. AddGroupToList appends to it.
        /// </summary>
        public List<GroupData> oreList;
        /// <summary>
        /// Stays null when neither flag is set, since Awake assigns it only in those two branches.
        /// </summary>
        private string textHoverId;

        private void Awake()
        {
            if (isAutoCrafter)
            {
                textHoverId = "AutoCrafter_use";
                return;
            }
            if (isOreExtractor)
            {
                textHoverId = "UI_Open";
                return;
            }
        }

        public override void OnAction()
        {
            WorldObjectAssociated worldObjectAssociated = GetComponentInParent<WorldObjectAssociated>();
            if (worldObjectAssociated == null) { return; }
            InventoryAssociated inventoryAssociated = GetComponentInParent<InventoryAssociated>();
            if (inventoryAssociated == null) { return; }
            Inventory playerInventory = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerBackpack().GetInventory();
            Inventory inventory = inventoryAssociated.GetInventory();
            // The window is cast to UiWindowGroupSelector, since GroupSelector opens that type.
            UiWindowGroupSelector uiWindowGroupSelector = (UiWindowGroupSelector)Managers.GetManager<WindowsHandler>().OpenAndReturnUi(DataConfig.UiType.GroupSelector);
            uiWindowGroupSelector.SetGroupSelectorWorldObject(worldObjectAssociated.GetWorldObject());
            // The player inventory and the machine inventory are both given to the window so it
            // can work with both.
            uiWindowGroupSelector.SetInventories(playerInventory, inventory, false);
            if (isAutoCrafter) { uiWindowGroupSelector.OnOpenAutoCrafter(); }
            // Both setup calls run if both flags are set. The two checks are independent.
            if (isOreExtractor) { uiWindowGroupSelector.OnOpenOreExtractor(oreList); }

        }

        public override void OnHover()
        {
            hudHandler.DisplayCursorText(textHoverId, 0);
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            hudHandler.CleanCursorTextIfCode(textHoverId);
            base.OnHoverOut();
        }

        public void AddGroupToList(GroupData _groupData)
        {
            oreList.Add(_groupData);
        }

        void OnDestroy()
        {
            // Clears the hover text if the object is destroyed while it is still shown.
            hudHandler.CleanCursorTextIfCode(textHoverId);
        }
    }
}
