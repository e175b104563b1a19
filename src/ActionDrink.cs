/*
 * Lets the player drink from a water source, but only while a water filter of the configured group
 * is in the player's equipment. The hover prompt and the drink action both pass through CanDrink.
 * When it fails, the object shows no prompt and ignores the action. Player, text displayer and
 * camera are static and shared, resolved by the first instance that needs them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class ActionDrink : Actionnable
    {
        /// <summary>
        /// Amount passed to the gauges handler on each successful drink.
        /// </summary>
        public int drinkValue;
        public GroupData groupDataWaterFilter;
        private static TextWorldDisplayer textWorldDisplayer;
        private static PlayerMainController playerSource;
        private static GameObject cameraGameObject;


        private void InitIfNeeded()
        {
            if (playerSource == null)
            {
                playerSource = Managers.GetManager<PlayersManager>().GetActivePlayerController();
                textWorldDisplayer = Managers.GetManager<DisplayersHandler>().GetTextWorldDisplayer();
                cameraGameObject = playerSource.gameObject.GetComponentInChildren<Camera>().gameObject;
            }
        }

        public override void OnAction()
        {
            InitIfNeeded();
            // The filter is checked again on use, so the action can fail even after a prompt was
            // shown.
            if (!CanDrink()) return;
            // Each action adds drinkValue once. Nothing is consumed from the source or the filter
            // here.
            playerSource.GetGaugesHandler().Drink(drinkValue);
        }

        public override void OnHover()
        {
            InitIfNeeded();
            // Without a filter the prompt is skipped and base.OnHover is not called.
            if (!CanDrink()) return;
            string valueText = Localization.GetLocalizedString("UI_action_drink");
            textWorldDisplayer.ShowTo(valueText, playerSource.GetAimController().GetAimRay().GetPoint(1.5f), cameraGameObject, true);
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            textWorldDisplayer.Hide();
            base.OnHoverOut();
        }

        private void OnDestroy()
        {
            if (textWorldDisplayer != null) textWorldDisplayer.Hide();
        }


        private bool CanDrink()
        {
            // With no filter group configured, drinking is never allowed.
            if (groupDataWaterFilter == null) { return false; }
            Group currentWaterFilter = GroupsHandler.GetGroupViaId(groupDataWaterFilter.id);
            // Searches the equipment inventory, not the backpack.
            Inventory playerInventory = playerSource.GetPlayerEquipment().GetInventory();
            List<Group> searchedGroups = new List<Group>();
            searchedGroups.Add(currentWaterFilter);
            // Succeeds when the equipment holds the single filter group searched for.
            return (playerInventory.ContainsItems(searchedGroups));
        }

    }
}
