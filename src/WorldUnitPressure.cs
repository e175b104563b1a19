/*
 * Pressure only builds up while energy production exceeds consumption. Otherwise both rates are
 * zeroed, so the net rate is 0 on every pass. While energy is increasing, the rates come from the
 * world-object scan.
 */
using System.Collections.Generic;
using static SpaceCraft.DataConfig;

namespace SpaceCraft
{
    public class WorldUnitPressure : WorldUnit
    {
        private WorldUnit worldUnitEnergy;

        public WorldUnitPressure(float _startingValue, List<string> _unitsLabels, WorldUnit _worldUnitEnergy, WorldUnitType _unitType) : base(_startingValue, _unitsLabels, _unitType)
        {
            worldUnitEnergy = _worldUnitEnergy;
        }
        public override void DefineFinalValuePerSec()
        {
            if (worldUnitEnergy.IsIncreasing() == false)
            {
                ResetValuesPerSec();
                base.DefineFinalValuePerSec();
                return;
            }
            if (SetIncreaseAndDecreaseForWorldObjects()) base.DefineFinalValuePerSec();
        }
    }
}
