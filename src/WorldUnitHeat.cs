/*
 * Heat only builds up while energy production exceeds consumption. Otherwise both rates are
 * zeroed, so the net rate is 0 on every pass. While energy is increasing, the rates come from the
 * world-object scan.
 */
using System.Collections.Generic;
using UnityEngine;
using static SpaceCraft.DataConfig;

namespace SpaceCraft
{
    public class WorldUnitHeat : WorldUnit
    {
        private WorldUnit worldUnitEnergy;

        public WorldUnitHeat(float _startingValue, List<string> _unitsLabels, WorldUnit _worldUnitEnergy, WorldUnitType _unitType) :
            base(_startingValue, _unitsLabels, _unitType)
        {
            worldUnitEnergy = _worldUnitEnergy;
        }
        public override void DefineFinalValuePerSec()
        {
            if (worldUnitEnergy.IsIncreasing() == false)
            {
                // Zeroing before the base call makes the current rate 0 right away, so the next
                // Compute ticks add nothing.
                ResetValuesPerSec();
                base.DefineFinalValuePerSec();
                return;
            }
            if (SetIncreaseAndDecreaseForWorldObjects()) base.DefineFinalValuePerSec();
        }
    }
}
