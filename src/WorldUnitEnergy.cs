/*
 * The energy rate comes only from constructed world objects. Oxygen, heat and pressure check its
 * IsIncreasing, and it is the one unit the prologue freeze leaves running.
 */
using System.Collections.Generic;
using static SpaceCraft.DataConfig;

namespace SpaceCraft
{
    public class WorldUnitEnergy : WorldUnit
    {
        public WorldUnitEnergy(float _startingValue, List<string> _unitsLabels, WorldUnitType _unitType) : base(_startingValue, _unitsLabels, _unitType)
        { }
        public override void DefineFinalValuePerSec()
        {
            if(SetIncreaseAndDecreaseForWorldObjects()) base.DefineFinalValuePerSec();
        }
    }
}
