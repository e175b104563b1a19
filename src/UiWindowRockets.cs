/*
 * Shows which rockets have been launched, in a generation grid and an other grid, and drives the
 * space view with the total rocket count. Opening tints the planet changer by the terraformation
 * value and rebuilds both grids from the current world objects. Closing hides the space view
 * again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class UiWindowRockets : UiWindow
    {
        public GridLayoutGroup gridGenerationRockets;
        public GridLayoutGroup gridOtherRockets;
        public List<GroupData> rocketsGenerationGroups;
        public List<GroupData> rocketsOtherGroups;
        public GameObject groupLineGameObject;
        public SpaceViewHandler spaceViewHandler;
        public IntroChangePlanet planetChanger;
        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Rockets;
            return uiIdentifier;
        }

        public override void OnOpen()
        {
            // Both displays are refreshed before base.OnOpen, so the window is already filled when
            // it opens.
            SetPlanetChangeColors();
            SetRocketsDisplay();
            base.OnOpen();
        }

        private void SetPlanetChangeColors()
        {
            var worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
            // Skipped when no planet changer is assigned or the world unit manager is absent.
            if (planetChanger != null && worldUnitsHandler != null)
                planetChanger.SetColors(worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Terraformation).GetValue());
        }

        private void SetRocketsDisplay()
        {
            int numberOfRockets = 0;
            // Old lines are destroyed first so reopening the window does not stack duplicate
            // lines.
            GameObjects.DestroyAllChildren(gridGenerationRockets.gameObject, false);
            List<WorldUnit> allUnits = Managers.GetManager<WorldUnitsHandler>().GetAllWorldUnits();

            foreach (GroupData group in rocketsGenerationGroups)

            {
                Group thisGroup = GroupsHandler.GetGroupViaId(group.id);
                List<WorldObject> allWorldObjectsOfType = WorldObjectsHandler.GetAllWorldObjectsOfGroup(thisGroup);

                // Groups with no launched rockets get no line and add nothing to the total.
                if (allWorldObjectsOfType.Count == 0)
                    continue;

                numberOfRockets += allWorldObjectsOfType.Count;
                GameObject uiLineGo = Instantiate(groupLineGameObject, gridGenerationRockets.transform);
                UiGroupLine uiLine = uiLineGo.GetComponent<UiGroupLine>();

                // The label uses the first world unit type this rocket group has a nonzero
                // multiplier for, then stops. If none matches, the line gets no values. The bonus
                // shown is 1000 percent per rocket, so 3 rockets display '+3000%'.
                foreach (WorldUnit worldUnit in allUnits)
                {
                    DataConfig.WorldUnitType thisUnitType = worldUnit.GetUnitType();
                    // This cast requires every generation rocket group to be a GroupItem.
                    if (((GroupItem)thisGroup).GetGroupUnitMultiplier(thisUnitType) == 0)
                        continue;

                    uiLine.SetValues(thisGroup, allWorldObjectsOfType.Count, Readable.GetWorldUnitLabel(thisUnitType) + " +" + (1000 * allWorldObjectsOfType.Count) + "%");
                    break;

                }



            }

            GameObjects.DestroyAllChildren(gridOtherRockets.gameObject, false);

            foreach (GroupData group in rocketsOtherGroups)
            {
                Group thisGroup = GroupsHandler.GetGroupViaId(group.id);
                List<WorldObject> allWorldObjectsOfType = WorldObjectsHandler.GetAllWorldObjectsOfGroup(thisGroup);

                if (allWorldObjectsOfType.Count == 0)
                    continue;

                numberOfRockets += allWorldObjectsOfType.Count;
                GameObject uiLineGo = Instantiate(groupLineGameObject, gridOtherRockets.transform);
                // Other rockets show only their count, with an empty label.
                uiLineGo.GetComponent<UiGroupLine>().SetValues(thisGroup, allWorldObjectsOfType.Count, "");
            }
                    // numberOfRockets totals both grids, so 2 generation rockets plus 1 other
                    // rocket pass 3.
                    spaceViewHandler.SetVisibiltity(true, numberOfRockets);
        }

        public override void OnClose()
        {
            spaceViewHandler.SetVisibiltity(false, 0);
            base.OnClose();
        }
    }
}
