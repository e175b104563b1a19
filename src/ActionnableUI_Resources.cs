/*
 * Holds two hover-and-act components that open UI windows. ActionOpenable opens a container window
 * that pairs the player's backpack with the inventory of the nearest InventoryAssociated parent.
 * It then passes genetics, loading and settings data for the linked world object, and does nothing
 * in deconstruct mode or when the window manager returns null. ActionOpenUi opens a fixed window
 * type and gives trade and message windows the context they need from this object. Both clear
 * their cursor prompt on hover-out and on destroy.
 */
using UnityEngine;
using System;


namespace SpaceCraft
{
    public class ActionOpenable : Actionnable
    {
        /// <summary>
        /// Any type set here must open a UiWindowContainer or subclass for OnAction's cast to
        /// succeed.
        /// </summary>
        public DataConfig.UiType uiType = DataConfig.UiType.Container;
        [Tooltip("Display a group display in inventory UI if group loading selected")]
        public GroupData groupLoading;
        [Tooltip("If check, will show the loading without a group")]
        public bool showEmptyLoading;
        [Tooltip("If not null, a setting UI will appear on the container UI")]
        public DataConfig.UiSettingType settingType;
        public bool notAContainer;
        [Tooltip("For genetics, type of craft station")]
        public DataConfig.CraftableIn craftableType;
        /// <summary>
        /// Static and shared by every openable; filled by the first Start.
        /// </summary>
        private static PlayerMultitool playerMultitool;

        public override void Start()
        {
            playerMultitool = playerMultitool != null ? playerMultitool : Managers.GetManager<PlayersManager>().GetActivePlayerController().GetMultitool();
        }


        public override void OnAction()
        {
            InventoryAssociated inventoryAssociated = GetComponentInParent<InventoryAssociated>();
            if (inventoryAssociated == null)
            {
                return;
            }
            if (playerMultitool.GetState() == DataConfig.MultiToolState.Deconstruct)
            {
                // Do not open container if in construct mode
                return;
            }
            Inventory playerInventory = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerBackpack().GetInventory();
            Inventory containerInventory = inventoryAssociated.GetInventory();
            UiWindowContainer uiWindowContainer = (UiWindowContainer)Managers.GetManager<WindowsHandler>().OpenAndReturnUi(uiType);
            // OpenAndReturnUi returns null when the window is refused, so the rest of the setup is
            // skipped.
            if (uiWindowContainer != null)
            {
                // If null, means uid refused on duplicate check
                uiWindowContainer.SetInventories(playerInventory, containerInventory, GetComponent<WorldObjectFromScene>());
                WorldObjectAssociated worldObjectAssociated = GetComponentInParent<WorldObjectAssociated>();
                uiWindowContainer.SetGeneticsData(worldObjectAssociated.GetWorldObject(), craftableType);
            }
            else
            {
                return;
            }

            // A configured groupLoading takes precedence over showEmptyLoading and is resolved by
            // id through GroupsHandler. Both branches pass whether the energy unit is currently
            // increasing.
            if (groupLoading != null)
            {
                bool isIncreasing = Managers.GetManager<WorldUnitsHandler>().GetUnit(DataConfig.WorldUnitType.Energy).IsIncreasing();
                uiWindowContainer.SetGroupLoading(true, GroupsHandler.GetGroupViaId(groupLoading.id), isIncreasing);
            }
            else if (showEmptyLoading)
            {
                bool isIncreasing = Managers.GetManager<WorldUnitsHandler>().GetUnit(DataConfig.WorldUnitType.Energy).IsIncreasing();
                uiWindowContainer.SetGroupLoading(true, null, isIncreasing);
            }

            WorldObjectAssociated associated = GetComponentInParent<WorldObjectAssociated>();
            // Settings are passed only when a world object is linked.
            if (associated.GetWorldObject() != null)
            {
                uiWindowContainer.SetSettingsData(associated.GetWorldObject(), settingType);
            }
        }

        public override void OnHover()
        {
            // A custom text set on this object replaces the group name in the prompt.
            if (GetComponent<WorldObjectText>() != null && GetComponent<WorldObjectText>().GetTextIsSet())
            {
                hudHandler.DisplayCursorText("UI_Open", 0f, GetComponent<WorldObjectText>().GetText());
            }
            else
            {
                WorldObjectAssociated worldObjectAssociated = GetComponentInParent<WorldObjectAssociated>();
                hudHandler.DisplayCursorText("UI_Open", 0f, worldObjectAssociated.GetWorldObject().GetGroup());
            }
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            hudHandler.CleanCursorTextIfCode("UI_Open");
            base.OnHoverOut();
        }
        private void OnDestroy()
        {
            hudHandler.CleanCursorTextIfCode("UI_Open");
        }

        public GroupData GetGroupLoading()
        {
            return groupLoading;
        }

        public void SetGroupLoading(GroupData _groupLoading)
        {
            groupLoading = _groupLoading;
        }
    }

    public class ActionOpenUi : Actionnable
    {
        /// <summary>
        /// Private but serialized, so it is set only in the inspector.
        /// </summary>
        [SerializeField]
        private DataConfig.UiType uiType;

        public override void OnAction()
        {
            // A disabled component opens nothing.
            if (!enabled)
            {
                return;
            }
            UiWindow uiWindow = Managers.GetManager<WindowsHandler>().OpenAndReturnUi(uiType);

            // Specials cases with parameters
            if (uiWindow is UiWindowTrade)
            {
                // Trade windows receive the MachineTradePlatform found in the parents.
                UiWindowTrade uiWindowTrade = (UiWindowTrade)uiWindow;
                uiWindowTrade.SetTradePlatform(GetComponentInParent<MachineTradePlatform>());
            }
            if (uiWindow is UiWindowMessages)
            {
                UiWindowMessages uiWindowMessages = (UiWindowMessages)uiWindow;
                // Message windows check antenna range from this object's position.
                uiWindowMessages.DetectAntennaRange(gameObject);
            }
        }

        public override void OnHover()
        {
            hudHandler.DisplayCursorText("UI_open_ui_interface", 0f, "");
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            hudHandler.CleanCursorTextIfCode("UI_open_ui_interface");
            base.OnHoverOut();
        }
        private void OnDestroy()
        {
            hudHandler.CleanCursorTextIfCode("UI_open_ui_interface");
        }


    }
}
