using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    // handler of global terraform stages
    public class TerraformStagesHandler : MonoBehaviour
    {
        // datas
        public float updateInterval = 2f;
        /// <summary>
        /// Stages may be listed in any order; the scan below picks current and next by start value,
        /// not by position.
        /// </summary>
        public List<TerraformStage> allGlobalTerraStage = new List<TerraformStage>();

        // inspector references
        WorldUnitsHandler worldUnitsHandler;

        // conditions
        private TerraformStage currentGlobalStage = null;
        private TerraformStage nextGlobalStage = null;
        private float nextStageCompletion = 0; // value in % of the completeness toward next stage

        // Start is called before the first frame update
        void Start()
        {
            // Without a WorldUnitsHandler the coroutine is never started, so current, next and
            // completion stay at their initial values.
            worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
            if (worldUnitsHandler == null) { return; }
            // limit the number of computation per second
            if (updateInterval <= 0.1f) { updateInterval = 0.1f; }
            StartCoroutine(ComputeGlobalStages(updateInterval));
        }

        /// <summary>
        /// Runs for the lifetime of this component; each pass recomputes stages, then waits
        /// timeRepeat seconds.
        /// </summary>
        IEnumerator ComputeGlobalStages(float timeRepeat)
        {
            while (true)
            {
                if (worldUnitsHandler != null) { SetCurrentAndNextGlobalStages(); }
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        /// <summary>
        /// Picks the stage with the highest start value not above the terraformation value as
        /// current, and the lowest start value above it as next.
        /// </summary>
        private void SetCurrentAndNextGlobalStages()
        {
            // launch computing of the best global terraStage according to the current terraformation level

            // get current full value of the associate unit
            WorldUnit terraformationUnit = worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Terraformation);
            // Returns before touching any stage field, so the previous results stay in place.
            if (terraformationUnit == null) { return; } // initialisation not over yet

            float currentDiffcult = terraformationUnit.GetValue();

            // init minimums and max for the 2 retroch;te difficulties
            float bestHighestStageAchieved = 0f; // the higher difficulty possible under the actual one
            // MaxValue makes the first stage above the current value always win the first
            // comparison.
            float nextBestTerraStageStart = float.MaxValue; // the lowest difficulty higher above the actual one
            nextGlobalStage = null;

            foreach (TerraformStage terraStageToTest in allGlobalTerraStage)
            {
                // current difficulty reached terraStageToTest difficulty AND terraStageToTest is the best under
                if (currentDiffcult >= terraStageToTest.GetStageStartValue() && terraStageToTest.GetStageStartValue() >= bestHighestStageAchieved)
                {
                    // set currentGlobalStage
                    currentGlobalStage = terraStageToTest;
                    bestHighestStageAchieved = terraStageToTest.GetStageStartValue();
                }
                // current difficulty does not reach terraStageToTest difficulty AND terraStageToTest is the best higher
                if (currentDiffcult < terraStageToTest.GetStageStartValue() && terraStageToTest.GetStageStartValue() < nextBestTerraStageStart)
                {
                    // set nextGlobalStage
                    nextGlobalStage = terraStageToTest;
                    nextBestTerraStageStart = terraStageToTest.GetStageStartValue();
                }
            }

            // compute progressionPercent
            if (nextGlobalStage == null) {return;} // special case when we are over last global stage


            // Example: current stage starts at 100, next at 300, value 250 gives
            // (250-100)/(300-100)*100 = 75.
            nextStageCompletion = (currentDiffcult - currentGlobalStage.GetStageStartValue()) / (nextGlobalStage.GetStageStartValue() - currentGlobalStage.GetStageStartValue()) * 100;
        }

        // GETTERS & SETTERS
        public TerraformStage GetCurrentGlobalStage()
        {
            return currentGlobalStage;
        }

        public TerraformStage GetNextGlobalStage()
        {
            return nextGlobalStage;
        }

        public float GetNextGlobalStageCompletion()
        {
            return nextStageCompletion;
        }

        public List<TerraformStage> GetAllTerraGlobalStages()
        {
            return allGlobalTerraStage;
        }
        
    }   
}
