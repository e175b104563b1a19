/*
 * Builds the on-screen grid for one inventory, one block per slot, and routes mouse and gamepad
 * input on those blocks to take, consume or drop actions. SetInventory must run first, because it
 * stores the inventory, finds the grid, wires the editor free-craft group selector and the
 * logistic selector, and caches the LogisticManager that the rebuild reads. RefreshContent defers
 * a rebuild to the end of the frame, where TrueRefreshContent destroys and recreates every block,
 * re-selects the remembered slot for the controller and widens the panel for large inventories.
 * The static inventoryInteracting, shared by all displayers, records which inventory the gamepad
 * last acted on, so only that displayer re-selects its slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace SpaceCraft
{
    public class InventoryDisplayer : MonoBehaviour
    {
        private Inventory inventory;
        private GridLayoutGroup grid;
        public GameObject iconsContainer;
        public GameObject iconMoveAll;
        public GameObject iconLogistics;
        public GroupSelector groupSelector;
        public LogisticSelector logisticSelector;
        /// <summary>
        /// Captured on the first rebuild while still zero, so every later resize is measured from
        /// the authored size and widening never accumulates.
        /// </summary>
        private Vector2 originalSizeDelta;
        /// <summary>
        /// Slot to re-select after a rebuild; starts at 0 and is updated only by the gamepad
        /// handlers.
        /// </summary>
        private int selectionIndex;
        /// <summary>
        /// Shared across every displayer; null means no inventory has claimed gamepad focus, so any
        /// displayer may select its slot.
        /// </summary>
        private static Inventory inventoryInteracting;
        private LogisticManager logisticManager;

        public void SetInventory(Inventory _inventory, bool _autoSelectFirstItem = false)
        {
            inventory = _inventory;
            if (_autoSelectFirstItem)
            {
                inventoryInteracting = inventory;
            }
            grid = GetComponentInChildren<GridLayoutGroup>();
            groupSelector.gameObject.SetActive(false);
            if (Application.isEditor && Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetFreeCraft())
            {
                groupSelector.gameObject.SetActive(true);
                groupSelector.PopulateWithAllItems(false, false);
                // Clearing the delegate before adding keeps exactly one handler when SetInventory
                // runs again; a plain += would stack duplicates and add the item several times.
                groupSelector.groupSelectedEvent = null;
                groupSelector.groupSelectedEvent += OnGroupSelected;
            }
            logisticSelector.InitLogisticSelector(inventory.GetLogisticEntity());
            // Same reset-then-add pattern, so repeated SetInventory calls fire
            // OnLogisticEntityChanged once per change.
            logisticSelector.logisticEntityChangedEvent = null;
            logisticSelector.logisticEntityChangedEvent += OnLogisticEntityChanged;
            logisticManager = Managers.GetManager<LogisticManager>();
        }

        public void RefreshContent()
        {
            // Unity overloads == so a destroyed component compares equal to null; a refresh
            // requested after destruction then does nothing.
            if (this == null)
            {
                return;
            }
            // Stopping every coroutine collapses several RefreshContent calls in one frame into
            // one rebuild; it also cancels a pending icon reposition, which the rebuild restarts.
            StopAllCoroutines();
            StartCoroutine(EndOfFrameTrueRefresh());
        }

        private IEnumerator EndOfFrameTrueRefresh()
        {
            yield return new WaitForEndOfFrame();
            TrueRefreshContent();
        }

        public void TrueRefreshContent()
        {
            if (this == null)
            {
                return;
            }
            // The grid is rebuilt from scratch each time, so no block or trigger survives from the
            // previous content.
            GameObjects.DestroyAllChildren(grid.gameObject);
            List<WorldObject> worldObjects = inventory.GetInsideWorldObjects();
            WindowsGamepadHandler windowsGamepadHandler = Managers.GetManager<WindowsGamepadHandler>();
            GroupInfosDisplayerBlocksSwitches groupInfosDisplayerBlocksSwitches = new GroupInfosDisplayerBlocksSwitches();
            groupInfosDisplayerBlocksSwitches.showActions = true;
            groupInfosDisplayerBlocksSwitches.showDescription = true;
            groupInfosDisplayerBlocksSwitches.showMultipliers = true;
            groupInfosDisplayerBlocksSwitches.showInfos = true;
            
            VisualsResourcesHandler visualsResourcesHandler = Managers.GetManager<VisualsResourcesHandler>();
            GameObject inventoryBlockPrefab = visualsResourcesHandler.GetInventoryBlock();
            // Destroy buttons are offered only when this displayer shows the active player's own
            // backpack.
            bool playerInventory = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerBackpack().GetInventory() == inventory;
            
            groupSelector.gameObject.SetActive(Application.isEditor && Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetFreeCraft());
            List<Group> authorizedGroups = inventory.GetAuthorizedGroups();

            Sprite authorizedGroupSprite = null;
            // Only the first authorized group supplies the slot icon; with no authorized groups
            // the icon sprite stays null.
            if (authorizedGroups.Count > 0)
            {
                authorizedGroupSprite = visualsResourcesHandler.GetGroupItemCategoriesSprite(authorizedGroups[0]);
            }

           // Logistic status is drawn only when logistics are on globally and this inventory's
           // entity has demand or supply groups.
           bool showLogisticsIcon = logisticManager.GetGlobalLogisticsEnabled() && inventory.GetLogisticEntity().HasDemandOrSupplyGroups();

            // One block is made per slot, including empty ones: the item list may be shorter than
            // the size or hold nulls, and those slots get a bare block.
            for (int i = 0; i < inventory.GetSize(); i++)
            {
                GameObject newInventoryBlock = Instantiate(inventoryBlockPrefab, grid.transform);
                InventoryBlock inventoryBlockScript = newInventoryBlock.GetComponent<InventoryBlock>();
                inventoryBlockScript.SetAuthorizedGroupIcon(authorizedGroupSprite);
                if (worldObjects.Count > i && worldObjects[i] != null)
                {
                    WorldObject currentWorldObject = worldObjects[i];
                    // The button is hidden only for a GroupItem flagged as not destroyable; any
                    // other group, such as a constructible, gets one in the player's backpack.
                    bool showDestroyButton = playerInventory && !(currentWorldObject.GetGroup() is GroupItem && ((GroupItem)currentWorldObject.GetGroup()).GetCantBeDestroyed());
                    inventoryBlockScript.SetDisplay(currentWorldObject, groupInfosDisplayerBlocksSwitches, showDestroyButton);
                    GameObject dropIcon = inventoryBlockScript.GetDropIcon();

                    // Locked items are still drawn but get no click, drop or gamepad handlers, so
                    // they cannot be acted on from this grid.
                    if (!currentWorldObject.GetIsLockedInInventory())
                    {
                        EventsHelpers.AddTriggerEvent(newInventoryBlock, EventTriggerType.PointerClick, OnImageClicked, null, currentWorldObject);
                        EventsHelpers.AddTriggerEvent(dropIcon, EventTriggerType.PointerClick, OnDropClicked, null, currentWorldObject);
                        // The slot index i is passed along so the gamepad handlers can store it as
                        // selectionIndex.
                        newInventoryBlock.AddComponent<EventGamepadAction>().SetEventGamepadAction(OnActionViaGamepad, currentWorldObject.GetGroup(), currentWorldObject, i, OnConsumeViaGamepad, OnDropViaGamepad);
                    }

                    if(showLogisticsIcon)
                    {
                        inventoryBlockScript.SetLogisticStatus(logisticManager.WorldObjectIsInTasks(currentWorldObject));
                    }

                }
                newInventoryBlock.SetActive(true);
                // Example: after a gamepad drop at slot 4 of this inventory, the rebuild selects
                // block 4 here, while other open displayers skip selection because
                // inventoryInteracting points elsewhere.
                if (i == selectionIndex)
                {
                    if(inventoryInteracting == null || inventoryInteracting == inventory)
                    {
                        windowsGamepadHandler.SelectForController(newInventoryBlock, true);
                    }
                }
            }

            // Thresholds: above 35 slots the panel grows by 70 and cells shrink to 76 with spacing
            // 3; 29 to 35 slots grows it by 50; 28 or fewer restores the authored size. With an
            // authored width of 400, 40 slots give 470 and 30 slots give 450.
            if (originalSizeDelta == Vector2.zero)
            {
                originalSizeDelta = GetComponent<RectTransform>().sizeDelta;
            }
            if (inventory.GetSize() > 35)
            {
                GetComponent<RectTransform>().sizeDelta = new Vector2(originalSizeDelta.x + 70, originalSizeDelta.y);
                GridLayoutGroup gridLayoutGroup = GetComponentInChildren<GridLayoutGroup>();
                gridLayoutGroup.cellSize = new Vector2(76, 76);
                gridLayoutGroup.spacing = new Vector2(3, 3);
            }
            else if (inventory.GetSize() > 28)
            {
                GetComponent<RectTransform>().sizeDelta = new Vector2(originalSizeDelta.x + 50, originalSizeDelta.y);
            }
            else
            {
                GetComponent<RectTransform>().sizeDelta = originalSizeDelta;
            }
            // The icons are placed a frame later, once the layout group has positioned the new
            // blocks.
            SetIconsPositionRelativeToGrid();
        }

        private void OnImageClicked(EventTriggerCallbackData _eventTriggerCallbackData)
        {
            // Left click takes the item through Action, right click consumes it; other buttons do
            // nothing.
            if (_eventTriggerCallbackData.pointerEventData.button == PointerEventData.InputButton.Left)
            {
                Action(_eventTriggerCallbackData.worldObject);
                return;
            }
            if (_eventTriggerCallbackData.pointerEventData.button == PointerEventData.InputButton.Right)
            {
                Consume(_eventTriggerCallbackData.worldObject);
            }
        }
        private void OnDropClicked(EventTriggerCallbackData _eventTriggerCallbackData)
        {
            Drop(_eventTriggerCallbackData.worldObject);
        }


        /// <summary>
        /// Focus and slot are recorded before acting, so a rebuild after the change re-selects the
        /// same slot in this inventory.
        /// </summary>
        private void OnActionViaGamepad(WorldObject _worldObject, Group _group, int itemIndex)
        {
            inventoryInteracting = inventory;
            selectionIndex = itemIndex;
            Action(_worldObject);
        }

        private void OnConsumeViaGamepad(WorldObject _worldObject, Group _group, int itemIndex)
        {
            inventoryInteracting = inventory;
            selectionIndex = itemIndex;
            Consume(_worldObject);
        }

        private void OnDropViaGamepad(WorldObject _worldObject, Group _group, int itemIndex)
        {
            inventoryInteracting = inventory;
            selectionIndex = itemIndex;
            Drop(_worldObject);
        }

        /// <summary>
        /// The move itself is left to InventoriesHandler, which gets both this inventory and the
        /// clicked item.
        /// </summary>
        private void Action(WorldObject _worldObject)
        {
            InventoriesHandler.AnInventoryHasBeenClicked(inventory, _worldObject);
        }

        private void Drop(WorldObject _worldObject)
        {
            // The item is placed in the world first and removed from this inventory afterwards.
            float radiusToAsk = 0.7f;
            Vector3 pointWhereDropResource = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetAimController().GetAimRay().GetPoint(radiusToAsk); //drop to the sky is too far away, what a block in front of you.
            WorldObjectsHandler.DropOnFloor(_worldObject, pointWhereDropResource);
            inventory.RemoveItem(_worldObject);
        }

        /// <summary>
        /// Each usable type is tested on its own. Drinkable, breathable and eatable items are
        /// removed only when the matching gauge call returns true; eating also starts the item's
        /// effect if it has one, and token items always grant tokens and are removed. A
        /// constructible opens a build ghost and closes all windows without being removed, and only
        /// from the player's backpack; any other group does nothing.
        /// </summary>
        private void Consume(WorldObject _worldObject)
        {
            PlayerMainController player = Managers.GetManager<PlayersManager>().GetActivePlayerController();
            if (_worldObject.GetGroup() is GroupItem)
            {
                GroupItem groupItem = (GroupItem)_worldObject.GetGroup();
                int value = groupItem.GetGroupValue();
                if (groupItem.GetUsableType() == DataConfig.UsableType.Drinkable && player.GetGaugesHandler().Drink(value))
                {
                    inventory.RemoveItem(_worldObject, true);
                }
                if (groupItem.GetUsableType() == DataConfig.UsableType.Breathable && player.GetGaugesHandler().Breath(value))
                {
                    inventory.RemoveItem(_worldObject, true);
                }
                if (groupItem.GetUsableType() == DataConfig.UsableType.Eatable && player.GetGaugesHandler().Eat(value))
                {
                    if(groupItem.GetEffectOnPlayer() != null)
                    {
                        player.GetPlayerEffects().ActivateEffect(groupItem.GetEffectOnPlayer());
                    }
                    inventory.RemoveItem(_worldObject, true);
                }
                if (groupItem.GetUsableType() == DataConfig.UsableType.AquireTokens)
                {
                    TokensHandler.GainTokens(value);
                    inventory.RemoveItem(_worldObject, true);
                }
            }
            else if(_worldObject.GetGroup() is GroupConstructible)
            {
                //Test for containers
                if (Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerBackpack().GetInventory() != inventory)
                {
                    return;
                }
                player.GetPlayerBuilder().SetNewGhost((GroupConstructible)_worldObject.GetGroup());
                Managers.GetManager<WindowsHandler>().CloseAllWindows();
            }
        }

        /// <summary>
        /// Only sorts the data; the grid is redrawn only when something calls RefreshContent.
        /// </summary>
        public void OnSortInventory()
        {
            inventory.AutoSort();
        }

        public void OnMoveAll()
        {
            // The items are copied once and each one is clicked in order; locked items are
            // skipped.
            List<WorldObject> worldObjectsToMove = new List<WorldObject>(inventory.GetInsideWorldObjects());
            // Iterating the copy matters because each click can remove the item from the live
            // list, which would shift indices and skip items.
            for (int i = 0; i < worldObjectsToMove.Count; i++)
            {
                if(worldObjectsToMove[i] != null && !worldObjectsToMove[i].GetIsLockedInInventory())
                {
                    InventoriesHandler.AnInventoryHasBeenClicked(inventory, worldObjectsToMove[i]);
                }   
            }
        }

        /// <summary>
        /// Each call with _isRight negates the x scale, so two such calls cancel out: 1 becomes -1,
        /// then 1 again.
        /// </summary>
        public void SetMoveAllDisplay(bool _showMoveIcon, bool _isRight)
        {
            iconMoveAll.SetActive(_showMoveIcon);
            if(_isRight)
            {
                Vector3 initialScale = iconMoveAll.GetComponent<RectTransform>().localScale;
                iconMoveAll.GetComponent<RectTransform>().localScale = new Vector3(initialScale.x * -1, initialScale.y, initialScale.z);
            }
        }

        /// <summary>
        /// When logistics are off globally the icon is left as it is, whatever _showLogistics says.
        /// </summary>
        public void SetLogisticsDisplay(bool _showLogistics)
        {
            if (!logisticManager.GetGlobalLogisticsEnabled())
            {
                return;
            }
            iconLogistics.SetActive(_showLogistics);
        }

        public void SetIconsPositionRelativeToGrid()
        {
            StartCoroutine(UpdateUiAfterAFrame());
        }

        private IEnumerator UpdateUiAfterAFrame()
        {
            yield return new WaitForEndOfFrame();
            // Aligns the icons container with the first grid cell, so the grid must hold at least
            // one block when this runs.
            iconsContainer.GetComponent<RectTransform>().position = GetComponentInChildren<GridLayoutGroup>().transform.GetChild(0).GetComponent<RectTransform>().position;
        }

        /// <summary>
        /// Builds a new list each call from the blocks currently under this object.
        /// </summary>
        public List<InventoryBlock> GetInventoryBlocks()
        {
            return new List<InventoryBlock>(GetComponentsInChildren<InventoryBlock>());
        }

        /// <summary>
        /// Pushes this inventory's current logistic setup to the manager whenever the selector
        /// reports a change.
        /// </summary>
        private void OnLogisticEntityChanged(LogisticEntity _logisticEntity)
        {
           Managers.GetManager<LogisticManager>().SetInventoryStatusInLogistics(inventory);
        }

        /// <summary>
        /// Editor free-craft: picking a group creates a new world object of it and adds it to this
        /// inventory.
        /// </summary>
        private void OnGroupSelected(Group _group)
        {
            WorldObject newWorldObject = WorldObjectsHandler.CreateNewWorldObject(_group, 0);
            inventory.AddItem(newWorldObject);
        }
    }
}
