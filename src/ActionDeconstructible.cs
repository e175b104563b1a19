/*
 * Turns a built object into its recipe ingredients when the player uses the multitool in
 * deconstruct mode. OnAction checks the chip tier, then Deconstruct checks for blocking objects
 * and non-empty containers and starts a dissolve effect. It then schedules FinalyDestroy after
 * deconstructTime seconds. FinalyDestroy collects ingredients from the root recipe and from any
 * child panels, and hands them to the player or drops them. It then removes the world object and
 * destroys gameObjectRoot. The isDestroying flag keeps a second action during the delay from
 * scheduling another destruction.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{

    public class ActionDeconstructible : Actionnable
    {
        /// <summary>
        /// Root of the structure being deconstructed. It is expected to carry
        /// WorldObjectAssociated, and it is the object finally destroyed.
        /// </summary>
        public GameObject gameObjectRoot;
        [Tooltip("Check Inside Before Deconstruction")]
        public bool checkInsideBeforeDeconstruction = false;
        [Tooltip("Can Deconstruct If Container Not Empty, this will destroy worldobjects in container")]
        public bool canDeconstructIfContainerNotEmpty = false;
        [Tooltip("Everything built in the collider will block deconstruction (gameObjectRoot bounds if not set)")]
        public Collider insideObjectsColliderDetection;
        [Tooltip("Time for the object to be deconstructed. Default : 1")]
        public float deconstructTime;
        /// <summary>
        /// Static, so every deconstructible shares the multitool cached by whichever instance ran
        /// Start first.
        /// </summary>
        private static PlayerMultitool playerMultitool;
        private Inventory playerInventory;
        private PlayerEquipment playerEquipment;
        private bool isDestroying;
        [Tooltip("Tier of deconstruction chip required. Default : 1")]
        public int levelRequiredToDeconstruct = 1;

        public override void Start()
        {
            // Each cache is filled only when still null, so calling Start again from FinalyDestroy
            // reuses existing references.
            playerMultitool = playerMultitool != null ? playerMultitool : Managers.GetManager<PlayersManager>().GetActivePlayerController().GetMultitool();
            playerInventory = playerInventory != null ? playerInventory : Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerBackpack().GetInventory();
            playerEquipment = playerEquipment != null ? playerEquipment : Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerEquipment();
            // An unset time of 0 becomes 1 second. This also keeps the dissolve speed division in
            // Deconstruct away from zero.
            if (deconstructTime == 0) deconstructTime = 1;
            this.gameObject.layer = LayerMask.NameToLayer(GameConfig.layerDeconstructionName);
        }

        public override void OnAction()
        {
            if (playerMultitool.GetState() != DataConfig.MultiToolState.Deconstruct) return;
            // Only tier 2 is checked. Any other value, including the default 1, needs no chip.
            if (levelRequiredToDeconstruct == 2 && !playerEquipment.GetHasDeconstructT2())
            {
                hudHandler.DisplayCursorText("UI_Deconstruct_chip2_required", 3);
                Managers.GetManager<GlobalAudioHandler>().PlayCantDo();
                return;
            }
            Deconstruct();
        }

        public override void OnHover()
        {
            if (playerMultitool.GetState() != DataConfig.MultiToolState.Deconstruct) return;
            if (gameObjectRoot == null) return;
            WorldObjectAssociated worldObjectAssociated = gameObjectRoot.GetComponent<WorldObjectAssociated>();
            if (worldObjectAssociated == null) return;
            // Nothing is shown unless the root has a WorldObjectAssociated. The hover text is
            // given the object's group for display.
            hudHandler.DisplayCursorText("UI_Deconstruct", 0, worldObjectAssociated.GetWorldObject().GetGroup());
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            hudHandler.CleanCursorTextIfCode("UI_Deconstruct");
            base.OnHoverOut();
        }

        /// <summary>
        /// Clears both cursor messages this component can show, so neither lingers after the object
        /// is gone.
        /// </summary>
        void OnDestroy()
        {
            hudHandler.CleanCursorTextIfCode("UI_Deconstruct");
            hudHandler.CleanCursorTextIfCode("UI_Deconstruct_chip2_required");
        }

        private void Deconstruct()
        {
            if (playerMultitool.GetState() != DataConfig.MultiToolState.Deconstruct) return;
            // Blocks a second deconstruction while FinalyDestroy is still pending.
            if (isDestroying) return;
            if (!CheckSomethingInsideIfNeeded())
            {
                hudHandler.DisplayCursorText("UI_CantDeconstructIfSomethingInside", 3);
                return;
            }
            // When containers must be empty, any world object in the root's inventory refuses the
            // action. Otherwise those items are destroyed along with the container.
            if (!canDeconstructIfContainerNotEmpty)
            {
                InventoryAssociated inventoryAssociated = gameObjectRoot.GetComponent<InventoryAssociated>();
                if (inventoryAssociated != null)
                {
                    if (inventoryAssociated.GetInventory().GetInsideWorldObjects().Count > 0)
                    {
                        hudHandler.DisplayCursorText("UI_CantDeconstructIfInventory", 3);
                        return;
                    }
                }
            }       
            if (gameObjectRoot.GetComponent<RequireEnergy>() != null)
            {
                // Called with false before the object disappears, so energy consumers can update
                // while it is still present.
                gameObjectRoot.GetComponent<RequireEnergy>().CheckEnergyStatus(false);
            }
            Material material = Managers.GetManager<VisualsResourcesHandler>().GetConstructionMaterial();

            // Dissolve speed scales inversely with duration. A deconstructTime of 1 gives 0.01 per
            // step, and 2 gives 0.005, so the fade lasts about as long as the delay.
            gameObjectRoot.AddComponent<GhostFx>().StartDisolveAnimation(0.01f / deconstructTime, 0.2f, material);
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerAudio().PlayDeconstruct();
            Panel[] panels = gameObjectRoot.GetComponentsInChildren<Panel>();
            // Lets each child panel reset its links to contiguous panels before the structure goes
            // away.
            foreach (Panel panel in panels) { panel.ResetContigousPanel(); }
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetAnimations().AnimateRecolt(true);
            isDestroying = true;
            // FinalyDestroy runs once the dissolve time has elapsed. AnimateRecolt is switched off
            // there.
            Invoke("FinalyDestroy", deconstructTime);
        }

        private void FinalyDestroy()
        {
            // Covers the case where Start has not yet filled the player caches.
            if (playerInventory == null) Start();
            WorldObjectAssociated worldObjectAssociated = gameObjectRoot.GetComponent<WorldObjectAssociated>();
            // Copies the ingredient list so the panel ingredients below can be appended without
            // touching the recipe itself. Duplicates are kept, and each entry yields one item.
            List<Group> groupsToBeAdded = new List<Group>(worldObjectAssociated.GetWorldObject().GetGroup().GetRecipe().GetIngredientsGroupInRecipe());
            InformationsDisplayer disp = Managers.GetManager<DisplayersHandler>().GetInformationsDisplayer();
            float timeToShow = 2.5f;

            //get panels recipes
            Panel[] panels = gameObjectRoot.GetComponentsInChildren<Panel>();
            foreach(Panel panel in panels)
            {
                GroupConstructible groupConstructible = panel.GetPanelGroupConstructible();
                if (groupConstructible != null)
                {
                    // Panels with no constructible group add nothing. Otherwise their full recipe
                    // is refunded too.
                    foreach (Group group in groupConstructible.GetRecipe().GetIngredientsGroupInRecipe()) { groupsToBeAdded.Add(group); }
                }
            }


            // spawn the objects if freecraft not enabled
            if (!Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetFreeCraft())
            {
                foreach (Group group in groupsToBeAdded)
                {
                    // Fullness is checked per item, so a refund can be split. For example, with
                    // room for two of five ingredients, the first two go to the backpack and the
                    // last three drop on the floor.
                    if (playerInventory.IsFull())
                    {
                        // Dropped one unit above the root's position.
                        WorldObject worldObject = WorldObjectsHandler.CreateAndDropOnFloor(group, gameObjectRoot.transform.position + new Vector3(0, 1, 0));
                        disp.AddInformation(timeToShow, Readable.GetGroupName(worldObject.GetGroup()), DataConfig.UiInformationsType.DropOnFloor, worldObject.GetGroup().GetImage());
                    }
                    else
                    {
                        WorldObject worldObject = WorldObjectsHandler.CreateNewWorldObject(group);
                        playerInventory.AddItem(worldObject);
                        disp.AddInformation(timeToShow, Readable.GetGroupName(worldObject.GetGroup()), DataConfig.UiInformationsType.InInventory, worldObject.GetGroup().GetImage());
                    }
                }
            }

            // Finalize the deconstruction
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetAnimations().AnimateRecolt(false);
            // Objects placed from the scene get their save flag cleared before being destroyed.
            if(gameObjectRoot.GetComponent<WorldObjectFromScene>() != null) { worldObjectAssociated.GetWorldObject().SetDontSaveMe(false); }
            WorldObjectsHandler.DestroyWorldObject(worldObjectAssociated.GetWorldObject(), false);
            Destroy(gameObjectRoot);
        }

        private bool CheckSomethingInsideIfNeeded()
        {
            bool canRemove = true;
            // The explicit collider's bounds are used when one is set. Otherwise the bounds
            // enclosing all children of the root are used.
            Bounds boundsToCheckInside = insideObjectsColliderDetection != null ? insideObjectsColliderDetection.bounds : BoundsHelper.GetBoundsOfChildren(gameObjectRoot);
            if (checkInsideBeforeDeconstruction)
            {
                List<WorldObject> constructedWorldObjects = WorldObjectsHandler.GetConstructedWorldObjects();
                WorldObjectAssociated worldObjectAssociated = gameObjectRoot.GetComponent<WorldObjectAssociated>();
                foreach (WorldObject worldObject in constructedWorldObjects)
                {
                    // An object blocks removal only if its position lies in the bounds, it is not
                    // this structure's own world object, and its category is not BaseBuilding.
                    // Every constructed object's group is cast to GroupConstructible here, so each
                    // must be one or the cast throws.
                    if (
                        boundsToCheckInside.Contains(worldObject.GetPosition()) 
                        && worldObject != worldObjectAssociated.GetWorldObject()
                        && ((GroupConstructible)worldObject.GetGroup()).GetGroupCategory() != DataConfig.GroupCategory.BaseBuilding
                    ) canRemove = false;
                }
            }
            return canRemove;
        }
    }
}
