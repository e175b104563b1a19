/*
 * Lists the buildables the player may place, with one icon grid per category displayer found among
 * the children, and starts ghost placement when an icon is clicked or pressed on a gamepad. OnOpen
 * gathers the displayers once. CreateGrid rebuilds all icons on every open and keeps a running
 * line count that the gamepad hover handler uses to scroll. All windows close once placement
 * starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class UiWindowConstruction : UiWindow
    {
        private List<GroupListGridDisplayer> groupListDisplayers;
        private bool hasBeenInited;
        private int currentLine;

        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Construction;
            return uiIdentifier;
        }

        public override void OnOpen()
        {
            // Displayers are gathered once and reused; a search runs only when the list is missing
            // or empty.
            if (groupListDisplayers == null || groupListDisplayers.Count == 0)
            {
                groupListDisplayers = new List<GroupListGridDisplayer>(GetComponentsInChildren<GroupListGridDisplayer>());
            }
            CreateGrid();
            
            base.OnOpen();
        }
        
        public override void OnClose()
        {
            base.OnClose();
        }

        private void CreateGrid()
        {
            List<GroupConstructible> _groupConstructibles = GroupsHandler.GetGroupsConstructible();

            GroupInfosDisplayerBlocksSwitches _groupInfosDisplayer = new GroupInfosDisplayerBlocksSwitches();
            _groupInfosDisplayer.showDescription = true;
            _groupInfosDisplayer.showRecipe = true;
            _groupInfosDisplayer.showUnits = true;
            _groupInfosDisplayer.showMultipliers = true;
            
            bool _everythingUnlocked = Managers.GetManager<GameSettingsHandler>().GetCurrentGameSettings().GetEverythingUnlocked();
            bool _hasCleanChipConstructor = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerEquipment().GetHasCleanConstructionChip();

            currentLine = 0;
            int _currentColumn = 0;
            foreach (GroupListGridDisplayer _listGridDisplayer in groupListDisplayers)
            {
                GridLayoutGroup _grid = _listGridDisplayer.GetComponent<GridLayoutGroup>();
                GameObjects.DestroyAllChildren(_grid.gameObject);
                // The title is hidden first and shown by SetTitle as soon as any constructible of
                // this category is met, even if that item is then filtered out as locked.
                _listGridDisplayer.HideTitle();
                
                foreach (GroupConstructible _groupConstructible in _groupConstructibles)
                {
                    if (_groupConstructible.GetGroupCategory() != _listGridDisplayer.groupCategory) continue;

                    _listGridDisplayer.SetTitle();
                    
                    // An item is skipped only when all three checks fail: it is not unlocked for
                    // the player, the everything-unlocked setting is off, and it is not globally
                    // unlocked.
                    if (!_groupConstructible.GetUnlockingInfos().GetIsUnlocked()
                        && !_everythingUnlocked
                        && !_groupConstructible.GetIsGloballyUnlocked()) continue;

                    // With the clean construction chip equipped, a tier is hidden when its next
                    // tier is already unlocked, so only the highest unlocked tier shows.
                    if (_hasCleanChipConstructor &&
                        _groupConstructible.GetNextTierGroup() != null &&
                        _groupConstructible.GetNextTierGroup().GetUnlockingInfos().GetIsUnlocked()) continue;

                    
                    GameObject _gameObject = new GameObject();
                    Image _image = _gameObject.AddComponent<Image>();
                    _image.sprite = _groupConstructible.GetImage();
                    
                    EventHoverShowGroup _info = _gameObject.AddComponent<EventHoverShowGroup>();
                    _info.SetHoverGroupEvent(_groupConstructible, _groupInfosDisplayer);
                    
                    EventHoverIncrease _enlarger = _gameObject.AddComponent<EventHoverIncrease>();
                    _enlarger.SetHoverGroupEvent();

                    _gameObject.AddComponent<EventFixScrollRect>();
                    
                    EventGamepadAction _gamepadAction = _gameObject.AddComponent<EventGamepadAction>();
                    _gamepadAction.SetEventGamepadAction(OnImageClickedViaGamepad, _groupConstructible);
                    
                    EventGamepadHover _gamepadHover = _gameObject.AddComponent<EventGamepadHover>();
                    // The current line count is stored as this icon's row, which the hover handler
                    // later uses to scroll.
                    _gamepadHover.SetEventGamepadHover(OnImageHoveredViaGamepad, _groupConstructible, null, currentLine);
                    
                    EventsHelpers.AddTriggerEvent(_gameObject, EventTriggerType.PointerClick, OnImageClicked, _groupConstructible, null, 0);

                    _gameObject.transform.SetParent(_grid.transform);
                    _image.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    _gameObject.SetActive(true);
                    
                    Managers.GetManager<WindowsGamepadHandler>().SelectForController(_gameObject, false);

                    // Rows hold nine icons. The line count advances after the 9th, 18th and later
                    // icons, so 10 icons in one category cross one row boundary.
                    _currentColumn++;
                    if (_currentColumn % 9 == 0)
                    {
                        currentLine++;
                    }
                }

                // Each category starts on a new line, and the column count resets so that row
                // breaks are counted per category.
                currentLine++;
                _currentColumn = 0;
            }

            // The scroll position is set only on the first build; later opens keep wherever the
            // player left it.
            if (hasBeenInited) return;
            
            GetComponentInChildren<ScrollRect>().normalizedPosition = new Vector2(500, 500);
            hasBeenInited = true;
        }

        private void OnImageClicked(EventTriggerCallbackData eventTriggerCallbackData)
        {
            GroupConstructible groupConstructible = (GroupConstructible)eventTriggerCallbackData.group;

            Construct(groupConstructible);
        }

        private void OnImageClickedViaGamepad(WorldObject _worldObject, Group _group, int _referenceInt)
        {
            Construct((GroupConstructible)_group);
        }

        private void Construct(GroupConstructible groupConstructible)
        {
            // SetNewGhost reports whether a placement preview started. Windows close only on
            // success, so a refusal leaves the list open.
            if (Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerBuilder().SetNewGhost(groupConstructible))
            {
                CloseAll();
            }
        }
        
        private void OnImageHoveredViaGamepad(WorldObject _worldObject, Group _group, int _referenceInt)
        {
            // InverseLerp maps the hovered row from currentLine-2 down to 0 onto 0..1, clamped.
            // With currentLine 12, row 0 gives 1 (top), row 5 gives 0.5, and row 10 or beyond
            // gives 0 (bottom).
            float _newVal = Mathf.InverseLerp((float) currentLine - 2, 0, _referenceInt);
            GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = _newVal;
        }
    }
}
