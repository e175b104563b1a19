/*
 * Lists the items one crafter can make and crafts the item that is clicked or pressed on a
 * gamepad. SetCrafter must be called before any interaction: it stores the crafter and whether
 * crafting is allowed, then rebuilds the grid. Rocket and T1 drone crafters build into the world,
 * while other crafters craft into the player's inventory. A success closes every window unless the
 * accessibility key is held, which keeps the window open for repeated crafts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class UiWindowCraft : UiWindow
    {
        public GridLayoutGroup grid;
        private ActionCrafter sourceCrafter;
        /// <summary>
        /// When false, clicks do nothing unless the everything-unlocked setting is on.
        /// </summary>
        private bool canCraft;
        
        /// <summary>
        /// Remembers the last item crafted into the inventory so that crafting the same item again
        /// can show the chain-craft hint.
        /// </summary>
        private Group previousGroupCrafted;

        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Craft;
            return uiIdentifier;
        }
        

        public override void OnOpen()
        {
            base.OnOpen();
        }

        public void SetCrafter(ActionCrafter _crafter, bool _canCraft)
        {
            sourceCrafter = _crafter;
            canCraft = _canCraft;
            CreateGrid();
        }

        private void CreateGrid()
        {
            // The grid is cleared on each call so that switching crafters leaves no old icons.
            GameObjects.DestroyAllChildren(grid.gameObject);
            List<GroupItem> _groupItems = GroupsHandler.GetGroupsItem();

            GroupInfosDisplayerBlocksSwitches _groupInfosDisplayer = new GroupInfosDisplayerBlocksSwitches();
            _groupInfosDisplayer.showDescription = true;
            _groupInfosDisplayer.showRecipe = true;
            _groupInfosDisplayer.showMultipliers = true;
            _groupInfosDisplayer.showInfos = true;
            
            bool _everythingUnlocked = Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetEverythingUnlocked();

            foreach (GroupItem _groupItem in _groupItems)
            {
                // An item is kept if it is unlocked for the player, unlocked globally, or allowed
                // by the everything-unlocked setting.
                if (!_groupItem.GetUnlockingInfos().GetIsUnlocked() 
                    && !_everythingUnlocked 
                    && !_groupItem.GetIsGloballyUnlocked()) continue;
                
                // Items flagged as hidden appear only under the everything-unlocked setting, and
                // items this crafter cannot make never appear.
                if (_groupItem.GetHideInCrafter() && !_everythingUnlocked) continue;
                if (!_groupItem.CanBeCraftedIn(sourceCrafter.GetCrafterIdentifier())) continue;
                
                GameObject _gameObject = new GameObject();
                Image _image = _gameObject.AddComponent<Image>();
                _image.sprite = _groupItem.GetImage();
                
                EventHoverShowGroup _info = _gameObject.AddComponent<EventHoverShowGroup>();
                _info.SetHoverGroupEvent(_groupItem, _groupInfosDisplayer);
                
                EventHoverIncrease _enlarger = _gameObject.AddComponent<EventHoverIncrease>();
                _enlarger.SetHoverGroupEvent();

                EventsHelpers.AddTriggerEvent(_gameObject, EventTriggerType.PointerClick, OnImageClicked, _groupItem, null, 0);
                
                EventGamepadAction _gamepadAction = _gameObject.AddComponent<EventGamepadAction>();
                _gamepadAction.SetEventGamepadAction(OnImageClickedViaGamepad, _groupItem);
                
                _gameObject.transform.SetParent(grid.transform);
                _image.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                _gameObject.SetActive(true);
                
                Managers.GetManager<WindowsGamepadHandler>().SelectForController(_gameObject, false);
            }
        }
        
        private void OnImageClicked(EventTriggerCallbackData eventTriggerCallbackData)
        {
            Craft((GroupItem) eventTriggerCallbackData.group);
        }
        
        private void OnImageClickedViaGamepad(WorldObject _worldObject, Group _group, int itemIndex)
        {
            Craft((GroupItem)_group);
        }
        
        private void Craft(GroupItem _group)
        {
            if (!canCraft && !Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetEverythingUnlocked()) return;

            
            PlayerMainController _playerMainController = Managers.GetManager<PlayersManager>().GetActivePlayerController();
            
            // These two crafter types place their result in the world and return here whatever the
            // outcome, so previousGroupCrafted and the chain-craft hint are left untouched.
            if (sourceCrafter.GetCrafterIdentifier() == DataConfig.CraftableIn.CraftRocket
                || sourceCrafter.GetCrafterIdentifier() == DataConfig.CraftableIn.CraftDroneT1)
            {
                if (CraftManager.TryToCraftInWorld(sourceCrafter, _playerMainController, _group)
                    && !_playerMainController.GetPlayerInputDispatcher().IsPressingAccessibilityKey())
                {
                    CloseAll();
                }
                
                return;
            }
            
            if (CraftManager.TryToCraftInInventory(sourceCrafter, _playerMainController, _group)
                && !_playerMainController.GetPlayerInputDispatcher().IsPressingAccessibilityKey())
            {
                // Shows a 3-second hint when the same item succeeds twice in a row. The tracker is
                // updated only on a success that closes the window, so crafts made while holding
                // the accessibility key don't change it.
                if (previousGroupCrafted == _group)
                {
                    Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_Infos_chain_craft", 3f);
                }

                previousGroupCrafted = _group;
                
                CloseAll();
            }
        }
    }
}
