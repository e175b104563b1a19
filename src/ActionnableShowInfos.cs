/*
 * Shows a floating text panel with a machine's live stats while it is hovered: energy state,
 * per-unit generation with its multiplier, grower progress and machine ranges. Hovering draws the
 * panel once with a displayer refresh. A coroutine then redraws it every second without refresh,
 * until hover-out or destroy stops it and hides the displayer. The shared displayers and the
 * player camera are static and filled lazily by InitIfNeeded on the first draw. The text is built
 * from the world object of the nearest WorldObjectAssociated parent and drawn at showPosition if
 * set, otherwise at this object.
 */
using System.Collections;
using UnityEngine;


namespace SpaceCraft
{
    public class ActionnableShowInfos : Actionnable
    {
        [Tooltip("If set, the informations will be shown at this location")]
        public GameObject showPosition;
        private static TextWorldDisplayer textWorldDisplayer;
        private static WorldUnitsHandler worldUnitsHandler;
        private static PlayerMainController playerSource;
        private static GameObject cameraGameObject;

        /// <summary>
        /// Keyed on playerSource alone: once it is set, the other three statics are taken as filled
        /// too.
        /// </summary>
        private void InitIfNeeded()
        {
            if (GameConfig.IsTrailerBuild)
            {
                Destroy(this);
            }
            if (playerSource == null)
            {
                // Save fps if not needed
                playerSource = Managers.GetManager<PlayersManager>().GetActivePlayerController();
                textWorldDisplayer = Managers.GetManager<DisplayersHandler>().GetTextWorldDisplayer();
                worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
                cameraGameObject = playerSource.gameObject.GetComponentInChildren<Camera>().gameObject;
            }
        }

        public override void OnHover()
        {
            ShowInfos(true);
            // StartCoroutine runs the loop body up to its first yield at once, so hovering draws
            // twice in this call: once with refresh, once without.
            StartCoroutine(UpdateInfos(1f));
            return;
        }

        public override void OnHoverOut()
        {
            // Stops every coroutine on this component, not only UpdateInfos.
            StopAllCoroutines();
            if (textWorldDisplayer != null) textWorldDisplayer.Hide();
        }

        private void OnDestroy()
        {
            StopAllCoroutines();
            if (textWorldDisplayer != null) textWorldDisplayer.Hide();
        }

        private IEnumerator UpdateInfos(float timeRepeat)
        {
            while (true)
            {
                ShowInfos(false);
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        private void ShowInfos(bool _refreshWorldDisplayer)
        {
            WorldObjectAssociated worldObjectAssociated = GetComponentInParent<WorldObjectAssociated>();
            // Returns before InitIfNeeded, so an object with no WorldObjectAssociated parent never
            // fills the statics.
            if (worldObjectAssociated == null)
            {
                return;
            }
            InitIfNeeded();
            WorldObject worldObject = worldObjectAssociated.GetWorldObject();
            string infoText = "";
            if (worldObject != null)
            {
                // A world object at exactly zero energy gets a no-energy line first.
                if (worldObject.GetEnergy() == 0)
                {
                    infoText = Localization.GetLocalizedString("UI_object_no_energy");
                    infoText += "<br>";
                }
                foreach (WorldUnit worldUnit in worldUnitsHandler.GetAllWorldUnits())
                {
                    float value = worldObject.GetUnitGeneration(worldUnit.GetUnitType());
                    // Units the object neither produces nor consumes are left out of the panel.
                    if (value != 0)
                    {
                        infoText += Readable.GetWorldUnitLabel(worldUnit.GetUnitType()) + "  : ";
                        if (value > 0)
                        {
                            // Only positive values get an explicit plus sign added here.
                            infoText += "+";
                        }
                        infoText += worldUnit.GetDisplayStringForValue(value, false);
                        if (worldUnit.GetUnitType() != DataConfig.WorldUnitType.Energy)
                        {
                            // Energy is shown without a per-second suffix; every other unit gets "
                            // /s".
                            infoText += " /s";
                        }
                        // The multiplier is a fraction scaled to a percent, so 0.25 shows as "
                        // (25 %)". Zero or negative multipliers add nothing.
                        float multiplierValue = worldObject.GetUnitMultiplier(worldUnit.GetUnitType()) * 100f;
                        if (multiplierValue > 0)
                        {
                            infoText += "  (" + multiplierValue.ToString() + " %)";
                        }
                        infoText += "<br>";
                    }
                }

                MachineGrower machineGrower = worldObjectAssociated.gameObject.GetComponent<MachineGrower>();
                // Grower stats appear only when the seed chance is above zero.
                if (machineGrower != null && machineGrower.GetChanceOfGettingSeedsOnHundred() > 0)
                {
                    infoText += Localization.GetLocalizedString("UI_chance_to_get_seed") + " : " + machineGrower.GetChanceOfGettingSeedsOnHundred().ToString() + "%<br>";
                    // Growth speed is multiplied by 1000 for display, and growth is rounded to a
                    // whole percent.
                    infoText += Localization.GetLocalizedString("UI_growth_speed") + " : " + (machineGrower.GetGrowthSpeed() * 1000).ToString() + "<br>";
                    infoText += Localization.GetLocalizedString("UI_growth") + " : " + Mathf.RoundToInt(worldObject.GetGrowth()).ToString() + "%<br>";
                }

                // These two grower kinds show only the growth percentage.
                if (worldObjectAssociated.gameObject.GetComponent<MachineOutsideGrower>() != null)
                {
                    infoText += Localization.GetLocalizedString("UI_growth") + " : " + Mathf.RoundToInt(worldObject.GetGrowth()).ToString() + "%<br>";
                }
                if (worldObjectAssociated.gameObject.GetComponent<MachineGrowerIfLinkedGroup>() != null)
                {
                    infoText += Localization.GetLocalizedString("UI_growth") + " : " + Mathf.RoundToInt(worldObject.GetGrowth()).ToString() + "%<br>";
                }

                MachineAutoCrafter machineAutoCrafter = worldObjectAssociated.gameObject.GetComponent<MachineAutoCrafter>();
                if (machineAutoCrafter != null)
                {
                    infoText += Localization.GetLocalizedString("UI_perimeter") + " : " + machineAutoCrafter.GetRange().ToString() + "m<br>";
                }
                MachineGenerator machineGenerator = worldObjectAssociated.gameObject.GetComponent<MachineGenerator>();
                if (machineGenerator != null)
                {
                    infoText += Localization.GetLocalizedString("UI_generation_label") + " : " + machineGenerator.GetGenerationSpeed().ToString() + " sec<br>";
                }
                MachineOptimizer machineOptimizer = worldObjectAssociated.gameObject.GetComponent<MachineOptimizer>();
                if (machineOptimizer != null)
                {
                    infoText += Localization.GetLocalizedString("UI_perimeter") + " : " + machineOptimizer.GetRange().ToString() + "m<br>";
                    infoText += Localization.GetLocalizedString("UI_optimizer_maxmachines") + " : " + machineOptimizer.GetMaxMachinesPerFuse().ToString() + " " + Localization.GetLocalizedString("GROUP_CATEG_Machines") + "<br>";
                }
            }
            Vector3 pos = showPosition != null ? showPosition.transform.position : gameObject.transform.position;
            if (infoText != null)
            {
                textWorldDisplayer.ShowTo(infoText, pos, cameraGameObject, _refreshWorldDisplayer);
            }
        }
    }
}
