/*
 * The terraformation rate is the sum of the oxygen, heat, pressure and biomass rates, read again
 * on every pass. Biomass itself sums plants, insects and animals, so terraformation follows every
 * unit except energy. Like biomass, it has no world-object scan, so a forced reset does not affect
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using static SpaceCraft.DataConfig;

namespace SpaceCraft
{
    public class WorldUnitTerraformation : WorldUnit
    {
        private WorldUnit unitOxygen;
        private WorldUnit unitHeat;
        private WorldUnit unitPressure;
        private WorldUnit unitBiomass;

        public WorldUnitTerraformation(float _startingValue, List<string> _unitsLabels, WorldUnitType _unitType,
            WorldUnit _unitOxygen, WorldUnit _unitHeat, WorldUnit _unitPressure, WorldUnit _unitBiomass) : base(_startingValue, _unitsLabels, _unitType)
        {
            unitOxygen = _unitOxygen;
            unitHeat = _unitHeat;
            unitPressure = _unitPressure;
            unitBiomass = _unitBiomass;
        }
        public override void DefineFinalValuePerSec()
        {
            // In the handler's list, oxygen, heat and pressure come before terraformation, but
            // biomass comes after it, so the biomass rate read here is from the previous pass.
            increaseValuePerSec  = unitOxygen.GetIncreaseValuePersSec() + unitHeat.GetIncreaseValuePersSec() + unitPressure.GetIncreaseValuePersSec() + unitBiomass.GetIncreaseValuePersSec();
            decreaseValuePerSec = unitOxygen.GetDecreaseValuePersSec() + unitHeat.GetDecreaseValuePersSec() + unitPressure.GetDecreaseValuePersSec() + unitBiomass.GetDecreaseValuePersSec();
            base.DefineFinalValuePerSec();
        }
    }
}
