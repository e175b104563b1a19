/*
 * Manages a drop-down list of groups from which the player picks one. AddGroup fills the GroupList
 * with entries that have hover scaling, click handling and gamepad handling. A click or gamepad
 * action goes through SetSelectedGroup, which updates the preview displayer and raises
 * groupSelectedEvent. PopulateWithAllItems rebuilds the list from every known group, filtering by
 * logistic display rules and unlock state. addedGroups mirrors the entries in the grid, so
 * ResetGroups must clear both together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class GroupSelector : MonoBehaviour
    {
        public GroupList groupList;
        public GameObject listContainer;
        public GroupDisplayer groupDisplayer;

        /// <summary>
        /// Raised with the selected group on every click or gamepad selection. It is called
        /// directly, so a handler must be attached before the player can select anything.
        /// </summary>
        public GroupSelectedEvent groupSelectedEvent;
        
        /// <summary>
        /// Keeps the same group from being added twice between resets.
        /// </summary>
        private List<Group> addedGroups = new List<Group>();
        private Group currentSelectedGroup;
        
        private PlayerMainController playerMainController;

        void Start()
        {
            // The list starts hidden and is shown only by OnOpenList.
            listContainer.SetActive(false);
            groupDisplayer.gameObject.AddComponent<EventHoverIncrease>().SetHoverGroupEvent();
            playerMainController = Managers.GetManager<PlayersManager>().GetActivePlayerController();
        }

        public void ResetGroups()
        {
            addedGroups.Clear();
            groupList.ClearGrid();
        }

        public void AddGroup(Group _group = null, GroupInfosDisplayerBlocksSwitches _infosGroupDisplayer = null)
        {
            // Duplicate groups are ignored, and so is a second null.
            if (addedGroups.Contains(_group))
            {
                return;
            }
            // Without explicit switches, the info panel shows the description and recipe but not
            // whether ingredients are available.
            if (_infosGroupDisplayer == null)
            {
                _infosGroupDisplayer = new GroupInfosDisplayerBlocksSwitches();
                _infosGroupDisplayer.showDescription = true;
                _infosGroupDisplayer.showRecipe = true;
                _infosGroupDisplayer.showIngredientsAvailibility = false;
            }
            GameObject newGroup = groupList.AddGroup(_group, _infosGroupDisplayer);
            newGroup.AddComponent<EventHoverIncrease>().SetHoverGroupEvent();
            EventsHelpers.AddTriggerEvent(newGroup, EventTriggerType.PointerClick, OnGroupClicked, _group);
            // Only the group is passed as context. The world object and the integer keep their
            // defaults.
            newGroup.AddComponent<EventGamepadAction>().SetEventGamepadAction(OnGroupClickedViaGamepad, _group);
            // Each new entry in turn is selected for the controller, so after a fill the last one
            // added holds gamepad focus.
            Managers.GetManager<WindowsGamepadHandler>().SelectForController(newGroup);
            addedGroups.Add(_group);
        }

        public void OnOpenList()
        {
            listContainer.SetActive(true);
        }

        private void OnGroupClicked(EventTriggerCallbackData eventTriggerCallbackData)
        {
            SetSelectedGroup(eventTriggerCallbackData.group);
        }
        
        private void OnGroupClickedViaGamepad(WorldObject _worldObject, Group _group, int itemIndex)
        {
            SetSelectedGroup(_group);
        }

        private void SetSelectedGroup(Group _group)
        {
            currentSelectedGroup = _group;
            groupDisplayer.SetGroupAndUpdateDisplay(_group);
            groupSelectedEvent(_group);
            // Unless the accessibility key is held, choosing a group closes the list and hides the
            // info panel. While the key is held, the list stays open and an open sound plays
            // instead, so several picks can be made in a row.
            if (!playerMainController.GetPlayerInputDispatcher().IsPressingAccessibilityKey())
            {
                listContainer.SetActive(false);
                Managers.GetManager<DisplayersHandler>().GetGroupInfosDisplayer().Hide();
                return;
            }
            Managers.GetManager<GlobalAudioHandler>().PlayUiOpen();
        }
        
        /// <summary>
        /// Unlike SetSelectedGroup, this raises no event and leaves the list's visibility
        /// unchanged.
        /// </summary>
        public void SetCurrentGroupSelected(Group _group)
        {
            currentSelectedGroup = _group;
            groupDisplayer.SetGroupAndUpdateDisplay(_group);
        }

        public Group GetCurrentGroupSelected()
        {
            return currentSelectedGroup;
        }

        public void CloseList()
        {
            listContainer.SetActive(false);
        }

        public void PopulateWithAllItems(bool _onlyUnlocked = false, bool _isLogistics = false)
        {
            List<GroupItem> allGroups = GroupsHandler.GetGroupsItem();
            bool engineerMode = Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetFreeCraft();
            // A single switches object is shared by every entry. Because it is never null,
            // AddGroup's default switch settings are not applied here.
            GroupInfosDisplayerBlocksSwitches groupInfosDisplayerBlocksSwitches = new GroupInfosDisplayerBlocksSwitches();
            ResetGroups();
            foreach (GroupItem group in allGroups)
            {
                // Groups without an image are never listed.
                if (group.GetImage() == null)
                {
                    continue;
                }

                if (_isLogistics && group.GetLogisticDisplayType() == DataConfig.LogisticDisplayType.AlwaysHide)
                {
                    continue;
                }
                
                // In logistics mode, a group marked HideIfNoneInWorldObjects is listed only if at
                // least one item world object belongs to it. Such a group is added without the
                // unlock check below.
                if (_isLogistics && group.GetLogisticDisplayType() == DataConfig.LogisticDisplayType.HideIfNoneInWorldObjects)
                {
                    List<WorldObject> allItems = WorldObjectsHandler.GetItemsWorldObjects();
                    bool found = false;
                    foreach (WorldObject worldObject in allItems)
                    {
                        if (worldObject.GetGroup() == group)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        continue;
                    }
                    AddGroup(group, groupInfosDisplayerBlocksSwitches);
                    continue;
                }

                // When only unlocked groups are wanted and free craft is off, a group is skipped
                // in two cases. The first is that it is unlocked through a blueprint and not yet
                // globally unlocked. The second is that it is tied to a world unit and not yet
                // unlocked. The && operators bind before the ||.
                if (_onlyUnlocked && !engineerMode
                                  && (group.GetUnlockingInfos().GetIsUnlockedViaBlueprint() && !GroupsHandler.IsGloballyUnlocked(group)
                                  || group.GetUnlockingInfos().GetWorldUnit() != DataConfig.WorldUnitType.Null && !group.GetUnlockingInfos().GetIsUnlocked()))
                {
                    continue;
                }

                {
                    AddGroup(group, groupInfosDisplayerBlocksSwitches);
                }
            }
        }
    }
}
