/*
 * Builds a horizontal strip of the groups unlocked by one world unit, ordered by the unit value
 * that unlocks them, each with a hover panel showing its details. All work happens in OnEnable,
 * which clears the strip and rebuilds it, so reopening the panel reflects current data. For the
 * terraformation unit, stage markers are placed between groups where a stage's start value is
 * crossed, and stages above the last shown group are appended at the end. Each created item takes
 * the next display index, and Position turns that index into a fixed-step x offset.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SpaceCraft.DataConfig;

namespace SpaceCraft
{
    public class BalancingGraph : MonoBehaviour
    {
        public WorldUnitType worldUnitType;
        public TextMeshProUGUI unitLabel;
        public GameObject groupDisplayer;
        public GameObject terraStageDisplayer;
        public RectTransform listRectTransform;
        public Image unitIcon;
        /// <summary>
        /// Static, so it is shared by all instances and fetched once, on the first enable.
        /// </summary>
        static VisualsResourcesHandler visualsResourcesHandler;
        private int totalItems;
        private float distanceBetweenGroups = 65;

        void Start()
        {
            
        }

        private void OnEnable()
        {
            unitLabel.text = Readable.GetWorldUnitLabel(worldUnitType);

            if (visualsResourcesHandler == null)
            {
                visualsResourcesHandler = Managers.GetManager<VisualsResourcesHandler>();
            }
            unitIcon.sprite = visualsResourcesHandler.GetUnitSprite(worldUnitType);

            // Clearing first keeps repeated enables from stacking a second copy of every item.
            GameObjects.DestroyAllChildren(listRectTransform.gameObject);
            GroupInfosDisplayerBlocksSwitches groupInfosDisplayerBlocksSwitches = new GroupInfosDisplayerBlocksSwitches();
            groupInfosDisplayerBlocksSwitches.showDescription = true;
            groupInfosDisplayerBlocksSwitches.showUnits = true;
            groupInfosDisplayerBlocksSwitches.showMultipliers = true;
            groupInfosDisplayerBlocksSwitches.showUnlockables = true;
            groupInfosDisplayerBlocksSwitches.showUnlockablesFullUnit = true;
            groupInfosDisplayerBlocksSwitches.showRecipe = true;

            int displayIndex = 0;

            // Sorted ascending by unlocking value, so the strip reads from earliest to latest
            // unlock.
            List<Group> allGroupsByImportance = GroupsHandler.GetAllGroups().OrderBy(o => o.GetUnlockingInfos().GetUnlockingValue()).ToList();
            Group previousGroup = null;
            Group previousGroupInGraph = null;
            List<TerraformStage> allTerraStages = Managers.GetManager<TerraformStagesHandler>().GetAllTerraGlobalStages();
            foreach (Group group in allGroupsByImportance)
            {
                // Only groups tied to this panel's unit are shown. A value of zero skips the group
                // entirely, and a skipped group never becomes the previous group.
                if (group.GetUnlockingInfos().GetWorldUnit() == worldUnitType && group.GetUnlockingInfos().GetUnlockingValue() != 0)
                {
                    if (worldUnitType == WorldUnitType.Terraformation)
                    {
                        foreach (TerraformStage terraStage in allTerraStages)
                        {
                            // No marker is placed before the first shown group, because there is
                            // no previous value to compare against.
                            if (previousGroup != null)
                            {
                                float terraStageValue = terraStage.GetStageStartValue();
                                float groupValue = group.GetUnlockingInfos().GetUnlockingValue();
                                float previousGroupValue = previousGroup.GetUnlockingInfos().GetUnlockingValue();
                                // A stage is inserted when its start is above the previous group's
                                // value and no higher than this group's value. With previous 100,
                                // current 300 and a stage start of 200, the marker goes between
                                // them. A stage start of exactly 100 gets no marker here.
                                if (groupValue >= terraStageValue && previousGroupValue < terraStageValue)
                                {
                                    GameObject terraStageValueDisplayer = Instantiate(terraStageDisplayer, listRectTransform);
                                    terraStageValueDisplayer.GetComponent<TerraStageDisplayer>().SetTerraStageDisplay(terraStage.GetStageImage(), Readable.GetTerraformStageName(terraStage),
                                        Managers.GetManager<WorldUnitsHandler>().GetUnit(worldUnitType).GetDisplayStringForValue(terraStageValue));
                                    Position(terraStageValueDisplayer, displayIndex);
                                    displayIndex++;
                                }
                            }
                        }
                    }
                    GameObject groupItemInList = Instantiate(groupDisplayer, listRectTransform);
                    groupItemInList.GetComponent<GroupDisplayer>().SetGroupAndUpdateDisplay(group);
                    Position(groupItemInList, displayIndex);
                    groupItemInList.AddComponent<EventHoverShowGroup>().SetHoverGroupEvent(group, groupInfosDisplayerBlocksSwitches);
                    displayIndex++;

                    previousGroup = group;
                    previousGroupInGraph = group;

                }
            }

            // Next terra steps after last terra group
            if (worldUnitType == WorldUnitType.Terraformation)
            {
                foreach (TerraformStage terraStage in allTerraStages)
                {
                    float terraStageValue = terraStage.GetStageStartValue();
                    // Stages whose start exceeds the last shown group's value are listed after it,
                    // in the order the stages handler returns them.
                    if (previousGroupInGraph.GetUnlockingInfos().GetUnlockingValue() < terraStageValue)
                    {
                        GameObject terraStageValueDisplayer = Instantiate(terraStageDisplayer, listRectTransform);
                        terraStageValueDisplayer.GetComponent<TerraStageDisplayer>().SetTerraStageDisplay(terraStage.GetStageImage(), Readable.GetTerraformStageName(terraStage),
                            Managers.GetManager<WorldUnitsHandler>().GetUnit(worldUnitType).GetDisplayStringForValue(terraStageValue));
                        Position(terraStageValueDisplayer, displayIndex);
                        displayIndex++;
                    }
                }
            }

        }

        private void Position(GameObject _gameObject, int _index)
        {
            // Index 3 lands at x = 195 with the 65 spacing. The 0.65 scale shrinks every item,
            // markers included.
            _gameObject.GetComponent<RectTransform>().localPosition = new Vector3(distanceBetweenGroups * _index, 0, 0);
            _gameObject.GetComponent<RectTransform>().localScale = new Vector3(0.65f, 0.65f, 0.65f);
        }
    }
}
