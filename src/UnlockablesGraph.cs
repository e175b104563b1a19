/*
 * Shows a scrollable horizontal row of the groups tied to one world unit: unlocked ones first,
 * then up to 50 locked ones in a locked style. Each item has a hover detail panel and gamepad
 * hover support. OnEnable rebuilds the row and starts a coroutine that, every 0.1 seconds,
 * refreshes the unit's value and switches locked items to unlocked once their groups fall under
 * it. Arrow clicks and gamepad hovering both scroll the row one slot at a time through
 * ClickOnceArrow, which counts clicks to show or hide the arrows.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SpaceCraft.DataConfig;

namespace SpaceCraft
{
    public class UnlockablesGraph : MonoBehaviour
    {
        public WorldUnitType worldUnitType;
        public TextMeshProUGUI unitLabel;
        public TextMeshProUGUI unitValue;
        public GameObject groupDisplayer;

        public RectTransform listRectTransform;
        public Image unitIcon;
        /// <summary>
        /// Both handlers are static, shared across instances and fetched on the first enable.
        /// </summary>
        static WorldUnitsHandler worldUnitsHandler;
        static VisualsResourcesHandler visualsResourcesHandler;
        private int numberOfNextToUnlockDisplayed = 50;
        private int clicksArrowNum;
        private int totalItems;
        private float distanceBetweenGroups = 120;
        public GameObject arrowLeft;
        public GameObject arrowRight;
        private Dictionary<Group, GroupDisplayer> allLockedGroupDisplayersByGroup;
        /// <summary>
        /// With this many items or fewer, the right arrow starts hidden.
        /// </summary>
        private int hideRightArrowIfLessThan = 7;
        private UnlockingHandler unlockingHandler;
        private Vector3 originalListPosition;
        private int previousHovered;

        void Start()
        {
            arrowLeft.SetActive(false);
        }

        private void OnEnable()
        {
            unitLabel.text = Readable.GetWorldUnitLabel(worldUnitType);
            unlockingHandler = Managers.GetManager<UnlockingHandler>();

            if (visualsResourcesHandler == null)
            {
                visualsResourcesHandler = Managers.GetManager<VisualsResourcesHandler>();
            }
            unitIcon.sprite = visualsResourcesHandler.GetUnitSprite(worldUnitType);

            if (worldUnitsHandler == null)
            {
                worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
            }

            GameObjects.DestroyAllChildren(listRectTransform.gameObject);
            List<Group> unlockedGroups = unlockingHandler.GetUnlockableGroupsUnderUnit(worldUnitType);
            List<Group> nextToUnlockGroups = unlockingHandler.GetUnlockableGroupsOverUnit(worldUnitType);
            // Counts every locked group, including any beyond the 50 displayed, and the arrow
            // limits use this total.
            totalItems = unlockedGroups.Count + nextToUnlockGroups.Count;
            if (totalItems <= hideRightArrowIfLessThan)
            {
                arrowRight.SetActive(false);
            }

            GroupInfosDisplayerBlocksSwitches groupInfosDisplayerBlocksSwitches = new GroupInfosDisplayerBlocksSwitches();
            groupInfosDisplayerBlocksSwitches.showDescription = true;
            groupInfosDisplayerBlocksSwitches.showUnits = true;
            groupInfosDisplayerBlocksSwitches.showMultipliers = true;

            WindowsGamepadHandler windowsGamepadHandler = Managers.GetManager<WindowsGamepadHandler>();
            int num = 0;
            foreach (Group group in unlockedGroups)
            {
                GameObject groupItemInList = Instantiate(groupDisplayer, listRectTransform);
                groupItemInList.GetComponent<GroupDisplayer>().SetGroupAndUpdateDisplay(group);
                groupItemInList.GetComponent<RectTransform>().localPosition = new Vector3(distanceBetweenGroups * num, 0, 0);
                groupItemInList.AddComponent<EventHoverShowGroup>().SetHoverGroupEvent(group, groupInfosDisplayerBlocksSwitches);

                // Gamepad support
                groupItemInList.AddComponent<EventGamepadAction>().SetEventGamepadAction();
                // The reference int is the item's slot in the row. The hover callback compares
                // slots to pick the scroll direction.
                groupItemInList.AddComponent<EventGamepadHover>().SetEventGamepadHover(OnGroupHoverViaGamepad, null, null, num);
                windowsGamepadHandler.SelectForController(groupItemInList);
                num++;
            }

            groupInfosDisplayerBlocksSwitches = new GroupInfosDisplayerBlocksSwitches();
            groupInfosDisplayerBlocksSwitches.showDescription = true;
            groupInfosDisplayerBlocksSwitches.showUnlockables = true;

            int numBis = 0;
            allLockedGroupDisplayersByGroup = new Dictionary<Group, GroupDisplayer>();
            foreach (Group group in nextToUnlockGroups)
            {
                GameObject groupItemInList = Instantiate(groupDisplayer, listRectTransform);
                groupItemInList.GetComponent<GroupDisplayer>().SetGroupAndUpdateDisplay(group, true);
                groupItemInList.AddComponent<EventHoverShowGroup>().SetHoverGroupEvent(group, groupInfosDisplayerBlocksSwitches);

                // Gamepad support
                groupItemInList.AddComponent<EventGamepadAction>().SetEventGamepadAction();
                // Locked items continue numbering after the unlocked ones, so slot numbers run on
                // without a gap along the row.
                groupItemInList.AddComponent<EventGamepadHover>().SetEventGamepadHover(OnGroupHoverViaGamepad, null, null, numBis + num);

                // Only locked items are recorded here, so the refresh coroutine can find them and
                // unlock them later.
                allLockedGroupDisplayersByGroup[group] = groupItemInList.GetComponent<GroupDisplayer>();

                // With 4 unlocked groups, the second locked item (numBis 1) sits at x = 4 * 120 +
                // 120 = 600.
                groupItemInList.GetComponent<RectTransform>().localPosition = new Vector3(unlockedGroups.Count * distanceBetweenGroups + distanceBetweenGroups * numBis, 0, 0);
                windowsGamepadHandler.SelectForController(groupItemInList);
                numBis++;
                if (numBis == numberOfNextToUnlockDisplayed)
                {
                    break;
                }
            }

            StartCoroutine(UpdateUnitsValuesAndDisplay(.1f));

            // gamepad fix list position
            if (GamepadConfigHandler.GetIsUsingController())
            {
                // The first position seen while using a controller is stored and restored on every
                // later enable, which undoes scrolling from the previous opening.
                if (originalListPosition == Vector3.zero)
                {
                    originalListPosition = listRectTransform.anchoredPosition;
                }
                listRectTransform.anchoredPosition = originalListPosition;
            }
        }


        private IEnumerator UpdateUnitsValuesAndDisplay(float timeRepeat)
        {
            while (true)
            {
                unitValue.text = worldUnitsHandler.GetUnit(worldUnitType).GetValueString();
                // Any recorded locked group now under the unit's value loses its locked style.
                // Groups not in the dictionary are ignored, and the switch is repeated on every
                // tick.
                foreach (Group group in unlockingHandler.GetUnlockableGroupsUnderUnit(worldUnitType))
                {
                    if (allLockedGroupDisplayersByGroup.ContainsKey(group))
                        allLockedGroupDisplayersByGroup[group].SetLockedDisplay(false);
                }

                yield return new WaitForSeconds(timeRepeat);
            }
        }

        public void ClickOnceArrow(bool _isRight)
        {
            // One step is a slot's world-space width: the first child's scale times the 120
            // spacing. It reads the first child, so the list must hold at least one item. Moving
            // right shifts the list left.
            float modifierRight = listRectTransform.transform.GetChild(0).transform.lossyScale.x * distanceBetweenGroups;
            if (_isRight)
                modifierRight = -modifierRight;
            listRectTransform.position += new Vector3(modifierRight, 0, 0);
            clicksArrowNum += _isRight ? 1 : -1;
            arrowLeft.SetActive((clicksArrowNum > 0));
            // The right arrow stays visible while fewer than totalItems - 3 net right clicks have
            // been made, so with 10 items it hides after the seventh.
            arrowRight.SetActive((clicksArrowNum < totalItems - 3));
        }

        private void OnGroupHoverViaGamepad(WorldObject _worldObject, Group _group, int _referenceInt)
        {
            if (previousHovered != _referenceInt)
            {
                // Moves a single step toward the new slot whatever the distance, so hovering from
                // slot 2 to slot 5 scrolls only one step right.
                ClickOnceArrow(previousHovered < _referenceInt);
            }
            previousHovered = _referenceInt;
        }
    }
}
