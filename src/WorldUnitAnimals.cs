/*
 * The animals rate is recomputed from constructed world objects whenever new ones appear or a
 * reset is forced, and otherwise keeps its last value. The energy unit it stores is not consulted.
 */
using System.Collections.Generic;
using UnityEngine;
using static SpaceCraft.DataConfig;

namespace SpaceCraft
{
    public class WorldUnitAnimals : WorldUnit
    {
        private WorldUnit worldUnitEnergy;

        public WorldUnitAnimals(float _startingValue, List<string> _unitsLabels, WorldUnit _worldUnitEnergy, WorldUnitType _unitType) :
            base(_startingValue, _unitsLabels, _unitType)
        {
            worldUnitEnergy = _worldUnitEnergy;
        }
        public override void DefineFinalValuePerSec()
        {
            if(SetIncreaseAndDecreaseForWorldObjects()) base.DefineFinalValuePerSec();
        }
    }
}
