/*
 * The plants rate is recomputed from constructed world objects whenever new ones appear or a reset
 * is forced. The stored energy unit is not consulted.
 */
using UnityEngine;
using static SpaceCraft.DataConfig;
using System.Collections.Generic;

namespace SpaceCraft
{
    public class WorldUnitPlants : WorldUnit
    {
        private WorldUnit worldUnitEnergy;

        public WorldUnitPlants(float _startingValue, List<string> _unitsLabels, WorldUnit _worldUnitEnergy, WorldUnitType _unitType) : base(_startingValue, _unitsLabels, _unitType)
        {
            worldUnitEnergy = _worldUnitEnergy;
        }
        public override void DefineFinalValuePerSec()
        {
            if (SetIncreaseAndDecreaseForWorldObjects()) base.DefineFinalValuePerSec();
        }
    }
}
