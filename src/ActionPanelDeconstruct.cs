/*
 * Lets the player take apart a built panel with the multitool in deconstruct mode. The panel's
 * recipe ingredients are given back and the panel is swapped for a simpler subtype. Hovering shows
 * a cursor prompt only in that mode. Acting starts a dissolve effect, a sound and the arm
 * animation, and a one-second delayed call then does the refund and the swap. Start caches the
 * multitool, backpack inventory and equipment, and the delayed step calls Start itself if that
 * cache is still empty.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SpaceCraft
{
    public class ActionPanelDeconstruct : Actionnable
    {
        /// <summary>
        /// Static, so the first instance to run Start fills it for every instance; later Starts
        /// keep the cached multitool.
        /// </summary>
        private static PlayerMultitool playerMultitool;
        private Inventory playerInventory;
        private PlayerEquipment playerEquipment;
        /// <summary>
        /// Set once Deconstruct has scheduled FinalyDestroy and not cleared in this class, so each
        /// component schedules at most one refund.
        /// </summary>
        private bool isDestroying;
        private Panel panel;

        public override void Start()
        {
            playerMultitool = playerMultitool != null ? playerMultitool : Managers.GetManager<PlayersManager>().GetActivePlayerController().GetMultitool();
            playerInventory = playerInventory != null ? playerInventory : Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerBackpack().GetInventory();
            playerEquipment = playerEquipment != null ? playerEquipment : Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerEquipment();
            // The sibling Panel supplies the recipe for the refund and performs the subtype
            // change.
            panel = gameObject.GetComponent<Panel>();
        }

        public override void OnAction()
        {
            Deconstruct();
        }

        public override void OnHover()
        {
            if (playerMultitool.GetState() != DataConfig.MultiToolState.Deconstruct)
            {
                return;
            }
            // The panel's constructible group is passed along so the prompt can name what will be
            // taken apart.
            hudHandler.DisplayCursorText("UI_Deconstruct", 0f, panel.GetPanelGroupConstructible());
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            hudHandler.CleanCursorTextIfCode("UI_Deconstruct");
            base.OnHoverOut();
        }


        private void OnDestroy()
        {
            hudHandler.CleanCursorTextIfCode("UI_Deconstruct");
            // Both cursor codes are cleared, since either could still be on screen when the object
            // goes away.
            hudHandler.CleanCursorTextIfCode("UI_Deconstruct_chip2_required");
        }


        private void Deconstruct()
        {
            if (playerMultitool.GetState() != DataConfig.MultiToolState.Deconstruct)
            {
                // Do not recolt if not recolt mode
                return;
            }
            // Without this guard, repeated clicks during the one-second delay would schedule
            // several refunds.
            if (isDestroying)
            {
                return;
            }

            Material material = Managers.GetManager<VisualsResourcesHandler>().GetConstructionMaterial();
            gameObject.AddComponent<GhostFx>().StartDisolveAnimation(0.0066666664f, 0.2f, material);
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerAudio().PlayDeconstruct();
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetAnimations().AnimateRecolt(true);
            isDestroying = true;
            // Invoke finds the method by its string name, so renaming FinalyDestroy silently
            // breaks the delayed step.
            Invoke("FinalyDestroy", 1f);
        }

        private void FinalyDestroy()
        {

            if (playerInventory == null)
            {
                // As this method is invoked, need to init other components if was not already by the OnHover method
                Start();
            }

            // Add materials
            List<Group> itemsGroupsToRecolt = new List<Group>();
            InformationsDisplayer informationsDisplayer = Managers.GetManager<DisplayersHandler>().GetInformationsDisplayer();
            // Display infos quite a while to be close to other informations loots
            float timeDisplayInformations = 2.5f;

            GroupConstructible groupConstructible = panel.GetPanelGroupConstructible();

            // With no constructible group there is no recipe, so nothing is refunded and the panel
            // keeps its subtype.
            if (groupConstructible == null)
            {
                return;
            }
            foreach (Group group in groupConstructible.GetRecipe().GetIngredientsGroupInRecipe())
            {
                itemsGroupsToRecolt.Add(group);
            }

            // IsFull is checked before each ingredient. For a two-ingredient recipe with one free
            // slot, the first item goes into the backpack and the second is dropped one unit above
            // the multitool.
            foreach (Group groupToReceive in itemsGroupsToRecolt)
            {
                if (playerInventory.IsFull())
                {
                    WorldObject worldObject = WorldObjectsHandler.CreateAndDropOnFloor(
                    groupToReceive,
                    playerMultitool.gameObject.transform.position + new Vector3(0, 1, 0),
                    0);
                    informationsDisplayer.AddInformation(timeDisplayInformations, Readable.GetGroupName(worldObject.GetGroup()), DataConfig.UiInformationsType.DropOnFloor, worldObject.GetGroup().GetImage());

                }
                else
                {
                    WorldObject worldObject = WorldObjectsHandler.CreateNewWorldObject(groupToReceive);
                    playerInventory.AddItem(worldObject);
                    informationsDisplayer.AddInformation(timeDisplayInformations, Readable.GetGroupName(worldObject.GetGroup()), DataConfig.UiInformationsType.InInventory, worldObject.GetGroup().GetImage());
                }
            }

            // Ends the arm animation that Deconstruct started.
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetAnimations().AnimateRecolt(false);

            // Replace with the less advanced panel
            if (panel.GetPanelType() == DataConfig.BuildPanelType.Floor)
            {
                // Floor panels fall back to the light subtype when they are ceilings and to plain
                // otherwise. Wall panels go to the corridor subtype when GetContingousPanels is
                // non-null. Any other panel type keeps its subtype.
                if (panel.GetIsCeiling())
                {
                    // Replace with light panel
                    panel.ChangePanel(DataConfig.BuildPanelSubType.FloorLight);
                }
                else
                {
                    // Replace with plain panel
                    panel.ChangePanel(DataConfig.BuildPanelSubType.FloorPlain);
                }
            }
            else if (panel.GetPanelType() == DataConfig.BuildPanelType.Wall)
            {
                // Need to check if contingous panels by corridor consruction
                if (panel.GetContingousPanels() != null)
                {
                    // Replace with corridor panel
                    panel.ChangePanel(DataConfig.BuildPanelSubType.WallCorridor);
                }
                else
                {
                    // Replace with plain panel
                    panel.ChangePanel(DataConfig.BuildPanelSubType.WallPlain);
                }
            }
            // Runs for every panel type, whether or not the subtype changed.
            panel.GetWorldObjectAssociated().RefreshPanelsId();
        }
    }
}
