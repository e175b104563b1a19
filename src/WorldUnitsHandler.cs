/*
 * Builds every world unit from a saved world state and then runs two loops. Every second, each
 * unit refreshes its per-second rates. Every 0.1 s, each unit adds rate × 0.1 to its total.
 * Derived units (biomass, terraformation) start from the sum of their sources' saved totals and
 * take their rates from those sources. Other code finds units by type through GetUnit, checks
 * stage ranges, and can force every unit to rescan its world objects. Until CreateUnits runs, the
 * list is empty and GetUnit returns null.
 */
using static SpaceCraft.DataConfig;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class WorldUnitsHandler : MonoBehaviour
    {
        /// <summary>
        /// The order of this list is the order in which rates are refreshed and totals advanced.
        /// </summary>
        private List<WorldUnit> allWorldUnits = new List<WorldUnit>();

        // World units, the order of creation is important as some are depending to the other
        private WorldUnit unitOxygen;
        private WorldUnit unitHeat;
        private WorldUnit unitPressure;
        private WorldUnit unitEnergy;
        private WorldUnit unitTerraformation; // need oxygen, heat, pressure and biomass units
        private WorldUnit unitPlants;
        private WorldUnit unitInsects;
        private WorldUnit unitAnimals;
        private WorldUnit unitBiomass; // need unitPlants, unitInsects and unitAnimals units
        // World units, the order of creation is important as some are depending to the other

        // #############################################################################################
        // ##################################### INIT UNITS ############################################
        // #############################################################################################

        public void CreateUnits(JsonableWorldState _worldState)
        {
            // Energy starts at 0 instead of a saved level. It is built first because six of the
            // other constructors take it as an argument.
            unitEnergy = new WorldUnitEnergy(0, new List<string> { "kW" }, WorldUnitType.Energy);
            unitOxygen = new WorldUnitOxygen(_worldState.unitOxygenLevel, new List<string> { "ppq", "ppt", "ppb", "ppm" }, unitEnergy, WorldUnitType.Oxygen);
            unitHeat = new WorldUnitHeat(_worldState.unitHeatLevel, new List<string> { "pK", "nK", "μK", "mK" }, unitEnergy, WorldUnitType.Heat);
            unitPressure = new WorldUnitPressure(_worldState.unitPressureLevel, new List<string> { "nPa", "μPa", "mPa", "Pa" }, unitEnergy, WorldUnitType.Pressure);
            // Mass labels step by 1000: for example, 1500 shows as "1.50 kg".
            unitPlants = new WorldUnitPlants(_worldState.unitPlantsLevel, new List<string> { "g", "kg", "t", "kt", "mt", "Gt" }, unitEnergy, WorldUnitType.Plants);
            unitInsects = new WorldUnitInsects(_worldState.unitInsectsLevel, new List<string> { "g", "kg", "t", "kt", "mt", "Gt" }, unitEnergy, WorldUnitType.Insects);
            unitAnimals = new WorldUnitAnimals(_worldState.unitAnimalsLevel, new List<string> { "g", "kg", "t", "kt", "mt", "Gt" }, unitEnergy, WorldUnitType.Animals);
            // Example: saved levels of 100 plants, 50 insects and 10 animals give a starting
            // biomass of 160.
            float biomassValue = _worldState.unitPlantsLevel + _worldState.unitInsectsLevel + _worldState.unitAnimalsLevel;
            unitBiomass = new WorldUnitBiomass(biomassValue, new List<string> { "g", "kg", "t", "kt", "mt", "Gt", "Tt" }, WorldUnitType.Biomass, unitPlants, unitInsects, unitAnimals);
            // The starting terraformation value adds the saved oxygen, heat and pressure levels to
            // the biomass sum, matching how its rate is built.
            float terraformationValue = _worldState.unitOxygenLevel + _worldState.unitHeatLevel
                + _worldState.unitPressureLevel + biomassValue;
            unitTerraformation = new WorldUnitTerraformation(terraformationValue, new List<string>
                { "Ti", "kTi", "MTi", "GTi", "TTi", "PTi", "ETi", "ZTi", "YTi" },
                WorldUnitType.Terraformation, unitOxygen, unitHeat, unitPressure, unitBiomass);

            // Biomass and terraformation come before some of their sources here, so in each rate
            // pass they read rates from the previous pass.
            allWorldUnits = new List<WorldUnit> { unitOxygen, unitHeat, unitPressure, unitEnergy, unitTerraformation, unitBiomass, unitPlants, unitInsects, unitAnimals };
        }
        public void CreateAndSetUnits(JsonableWorldState _worldState)
        {
            CreateUnits(_worldState);
            // A coroutine runs until its first yield, so the first rate pass finishes before the
            // first compute tick.
            StartCoroutine(DefineUnitsLevels(1f));
            StartCoroutine(ComputeUnitsTick(0.1f));
        }

        IEnumerator ComputeUnitsTick(float timeRepeat)
        {
            while (true)
            {
                foreach (WorldUnit unit in allWorldUnits)
                {
                    // Once terraformation reaches the prologue cap, every unit except energy skips
                    // Compute, so its total stops growing.
                    if (GameConfig.IsPrologue && unit != unitEnergy && unitTerraformation.GetValue() >= GameConfig.PrologueMaxTerraIndex)
                    {
                        // Freeze world unit around the level it is during prologue.
                        unit.ResetValuesPerSec();
                        continue;
                    }
                    // The fixed interval is passed as the tick length, so each tick adds rate ×
                    // 0.1 whatever time actually passed.
                    unit.Compute(timeRepeat);
                }
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        // #############################################################################################
        // ############################## GET UNIT #####################################################
        // #############################################################################################

        public List<WorldUnit> GetAllWorldUnits() { return allWorldUnits; }

        // #############################################################################################
        // ############################## REFRESH UNITS INCREASE AND DECREASE ##########################
        // #############################################################################################

        IEnumerator DefineUnitsLevels(float timeRepeat)
        {
            while (true)
            {
                // Runs in list order, which decides whether a derived unit sees its sources' rates
                // from this pass or the previous one.
                foreach (WorldUnit unit in allWorldUnits) unit.DefineFinalValuePerSec();
                yield return new WaitForSeconds(timeRepeat);
            }
        }

        // #############################################################################################
        // ############################## FORCE RESET ##################################################
        // #############################################################################################

        public void ForceResetAllValues()
        {
            // Each unit with a world-object scan rescans on the next rate pass. Biomass and
            // terraformation never read the flag.
            foreach (WorldUnit unit in allWorldUnits) unit.ForceResetValues();
        }

        // #############################################################################################
        // ############################## CONDITIONS ###################################################
        // #############################################################################################
        public bool AreUnitsInited() { return unitEnergy != null; }
        public bool IsWorldValuesAreBetweenStages(TerraformStage _eventStageStart, TerraformStage _eventStageStop = null)
        {
            // Before the units exist, this returns false whatever stages are given.
            if (AreUnitsInited() == false) return false;
            // A null start means no lower bound. The start is inclusive and the stop is exclusive.
            // Example: with a start of 1000 and a stop of 5000, a value of 1000 passes and 5000
            // fails.
            bool isWorldValueOverCurrentMilestone = _eventStageStart == null || GetUnit(_eventStageStart.GetWorldUnitType()).GetValue() >= _eventStageStart.GetStageStartValue();
            bool isWorldValueUnderStopStage = _eventStageStop == null || GetUnit(_eventStageStop.GetWorldUnitType()).GetValue() < _eventStageStop.GetStageStartValue();
            return isWorldValueOverCurrentMilestone && isWorldValueUnderStopStage;
        }
        // #############################################################################################
        // ############################## GET STRING VALUES ############################################
        // #############################################################################################
        public WorldUnit GetUnit(DataConfig.WorldUnitType _unitId)
        {
            foreach (WorldUnit unit in allWorldUnits)
                if (unit.GetUnitType() == _unitId) return unit;
            return null;
        }

        public string GetDisplayStringUnitForTerraStage(TerraformStage _terraStage)
        {
            // Formats with the unit's own labels, rounded. Example: a terraformation stage
            // starting at 2,000,000 shows as "2.00 MTi".
            return GetUnit(_terraStage.GetWorldUnitType()).GetDisplayStringForValue(_terraStage.GetStageStartValue());
        }
    }
}
