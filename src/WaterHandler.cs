/*
 * Collects every WaterVolume in the scene, then polls the terraformation unit once per interval
 * until its value passes the stage that starts the water rising. From then on, IsUnderWater
 * answers whether a point lies inside a water collider. Until the rise starts, IsUnderWater
 * returns false. InitWaterVolumes must be called to start the polling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class WaterHandler : MonoBehaviour
    {
        public TerraformStage waterTerraformStage;

        /// <summary>
        /// Holds every volume's collider except those flagged to be ignored for energy detection,
        /// so flagged volumes are listed in waterVolumes but never tested by IsUnderWater.
        /// </summary>
        private List<GameObject> waterVolumes = new List<GameObject>();
        private List<Collider> waterColliders = new List<Collider>();
        private bool hasWaterStartedToRise;

        // #############################################################################################
        // ######################################## INIT WATER #########################################
        // #############################################################################################
        public void InitWaterVolumes()
        {
            WaterVolume[] waterSurfaces = FindObjectsOfType<WaterVolume>();
            foreach (WaterVolume waterVolume in waterSurfaces)
            {
                waterVolumes.Add(waterVolume.gameObject);
                // GetComponentInChildren returns the first BoxCollider found on the object or its
                // children.
                if(waterVolume.GetIgnoreForEnergyDetection() == false) waterColliders.Add(waterVolume.gameObject.GetComponentInChildren<BoxCollider>());
            }
            StartCoroutine(CheckIfStartToRise(1f));
        }

        IEnumerator CheckIfStartToRise(float timeRepeat)
        {
            while (true)
            {
                // The wait comes before the check, so the first test happens one interval after
                // InitWaterVolumes.
                yield return new WaitForSeconds(timeRepeat);
                WorldUnitsHandler worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
                WorldUnit terraformationUnit = worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Terraformation);
                // Before WorldUnitsHandler has created its units, GetUnit returns null, so the
                // flag keeps its value and the loop tries again later.
                if(terraformationUnit != null)
                    hasWaterStartedToRise = terraformationUnit.GetValue() > waterTerraformStage.GetStageStartValue();
                // StopAllCoroutines ends every coroutine on this component, this loop included, at
                // its next yield. Nothing sets the flag back to false, so once water has risen it
                // stays risen.
                if (hasWaterStartedToRise) StopAllCoroutines();
            }
        }

        public bool IsUnderWater(Vector3 _position)
        {
            if (hasWaterStartedToRise == false) return false;
            foreach (Collider boxCollider in waterColliders)
            {
                // A destroyed collider compares equal to null in Unity and is skipped.
                if (boxCollider == null) continue;
                // Bounds is the collider's world-space axis-aligned box, so for a rotated box a
                // point can be inside the bounds but outside the box itself.
                if (boxCollider.bounds.Contains(_position)) return true;
            }
            return false;
        }
        // #############################################################################################
        // ######################################## ACCESS WATER #######################################
        // #############################################################################################
        public List<GameObject> GetAllWaterVolumes() { return waterVolumes; }
    }
}
