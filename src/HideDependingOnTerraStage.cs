/*
 * Polls world units on a coroutine and deactivates this GameObject when the stage's unit value is
 * above or below the stage's start value, as the two flags choose. The poll runs every 0.05 s when
 * hideQuickerAsPossible is set, and every 1 s otherwise. Once units are initialised and neither
 * hide condition holds, polling stops for good, so later terraforming changes are not checked
 * again. The greater test wins when both flags are set.
 */
using System.Collections;
using UnityEngine;
namespace SpaceCraft
{
    public class HideDependingOnTerraStage : MonoBehaviour
    {
        public bool hideIfGreater;
        public bool hideIfLesser;
        public TerraformStage terraformStage;
        [Tooltip("If checked, the verification will be done very quickly to avoid the object 'poping'")]
        public bool hideQuickerAsPossible;
        /// <summary>
        /// Static, so all instances share it; it is fetched only by a Start that finds it null.
        /// </summary>
        private static WorldUnitsHandler worldUnitsHandler;
        void Start()
        {
            if (worldUnitsHandler == null)
            {
                worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
            }
            var updateTimer = hideQuickerAsPossible ? 0.05f : 1f;
            StartCoroutine(TryToHide(updateTimer));
        }
        IEnumerator TryToHide(float timeRepeat)
        {
            while (true)
            {
                // Waits before the first check, so the object is visible for at least one
                // interval.
                yield return new WaitForSeconds(timeRepeat);
                if (worldUnitsHandler != null)
                {
                    if (worldUnitsHandler.AreUnitsInited())
                    {
                        // Strict comparisons: a value exactly equal to the stage start value hides
                        // nothing.
                        if (hideIfGreater && worldUnitsHandler.GetUnit(terraformStage.GetWorldUnitType()).GetValue() > terraformStage.GetStageStartValue())
                        {
                            this.gameObject.SetActive(false);
                        }
                        else if (hideIfLesser && worldUnitsHandler.GetUnit(terraformStage.GetWorldUnitType()).GetValue() < terraformStage.GetStageStartValue())
                        {
                            this.gameObject.SetActive(false);
                        }
                        else
                        {
                            // Ends every coroutine on this component, which ends this loop too;
                            // nothing restarts it.
                            StopAllCoroutines();
                        }
                    }
                }
            }
        }
    }
}
