/*
 * Builds the global environment volume every updateTimer seconds and hands it to
 * EnvironmentUpdater. The terraformation unit value is mapped to 0..1 between 0 and the blue-sky
 * stage's start value, and that mix is applied between envDataStart and envDataEnd. The result is
 * then blended toward envDataNight by the day/night value divided by 100. Start must create
 * envDataFinalGlobal and fetch the managers before the coroutine runs. The two blends are redone
 * only when either input has changed since the last push.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace SpaceCraft
{
    public class EnvironmentGlobalValues : MonoBehaviour
    {
        [Tooltip("Global environment get update every X seconds")]
        public float updateTimer;
        public TerraformStage blueSkyTerraformStage;
        public EnvironmentVolumeVariables envDataStart;
        public EnvironmentVolumeVariables envDataEnd;
        public EnvironmentVolumeVariables envDataNight;
        public EnvironmentVolumeVariables envDataFinalGlobal;
        private EnvironmentUpdater environmentUpdater;
        private EnvironmentDayNightCycle environmentDayNightCycle;
        private WorldUnitsHandler worldUnitsHandler;
        private MeteoHandler meteoHandler;
        /// <summary>
        /// 999 cannot come from InverseLerp (0..1) or the day/night value (0..100), so the first
        /// pass always pushes data.
        /// </summary>
        private float previousTerraformationIndex = 999f;
        private float previousDayNightLerpValue = 999f;
        void Start()
        {
            envDataFinalGlobal = ScriptableObject.CreateInstance<EnvironmentVolumeVariables>();
            envDataFinalGlobal.priority = -1f;
            environmentUpdater = Managers.GetManager<EnvironmentUpdater>();
            environmentDayNightCycle = Managers.GetManager<EnvironmentDayNightCycle>();
            worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
            meteoHandler = Managers.GetManager<MeteoHandler>();
            StartCoroutine(UpdateEnvironmentBaseValues());
        }
        IEnumerator UpdateEnvironmentBaseValues()
        {
            while (true)
            {
                // Lerp volume data settings depending on terraformation : 
                float terraformationLerpIndex = Mathf.InverseLerp(
                    0,
                    blueSkyTerraformStage.GetStageStartValue(),
                    worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Terraformation).GetValue()
                );
                // Lerp volume on day / night
                float dayNightLerpValue = environmentDayNightCycle.GetDayNightLerpValue();
                if (terraformationLerpIndex != previousTerraformationIndex || dayNightLerpValue != previousDayNightLerpValue)
                {
                    // InverseLerp clamps, so terraformation above the blue-sky start still gives
                    // 1, which means envDataEnd.
                    EnvironmentVolumeLerper.LerpEnvironmentVariables(envDataFinalGlobal, envDataStart, envDataEnd, terraformationLerpIndex);
                    // Reads and writes envDataFinalGlobal, so this step must follow the
                    // terraformation step. With index 0.5 and day/night 50, the result lies
                    // halfway from start to end, then halfway from that toward night.
                    EnvironmentVolumeLerper.LerpEnvironmentVariables(envDataFinalGlobal, envDataFinalGlobal, envDataNight, dayNightLerpValue / 100f);
                    envDataFinalGlobal.id = "BaseValues";
                    environmentUpdater.SetVolumeData(envDataFinalGlobal);
                    previousTerraformationIndex = terraformationLerpIndex;
                    previousDayNightLerpValue = dayNightLerpValue;
                }
                yield return new WaitForSeconds(updateTimer);
            }
        }
    }
}
