/*
 * Switches a screen between a no-biomass canvas and a biomass canvas. A coroutine polls every
 * second until world units are initialized, then every 30 seconds. Polling stops for good once
 * biomass exceeds zero, which leaves the biomass canvas shown.
 */
using System.Collections;
using UnityEngine;

namespace SpaceCraft
{
    public class ScreenTerraLevels : MonoBehaviour
    {
        public GameObject canvasNoBiomass;
        public GameObject canvasBiomass;
        float checkIfBiomassHasChangedEvery = 30;
        float coroutineInterval = 1f;

        static WorldUnitsHandler worldUnitsHandler;

        void Start()
        {
            // Both canvases stay hidden until units are initialized.
            canvasBiomass.SetActive(false);
            canvasNoBiomass.SetActive(false);
            StartCoroutine(DisplayDependingOnBiomass());
        }

        private IEnumerator DisplayDependingOnBiomass()
        {
            while (true)
            {
                SetDisplayDependingOnBiomass();
                yield return new WaitForSeconds(coroutineInterval);
            }
        }

        private void SetDisplayDependingOnBiomass()
        {
            if (worldUnitsHandler == null)
            {
                worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
            }
            if (worldUnitsHandler != null && worldUnitsHandler.AreUnitsInited())
            {
                // The loop reads this field on each pass, so the longer interval applies from the
                // next wait onward.
                coroutineInterval = checkIfBiomassHasChangedEvery;
                bool biomassReceived = worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Biomass).GetValue() > 0f;
                canvasBiomass.SetActive(biomassReceived);
                canvasNoBiomass.SetActive(!biomassReceived);
                if (biomassReceived) { StopAllCoroutines(); }
            }
        }

    }
}
