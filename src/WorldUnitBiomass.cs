/*
 * The biomass rate is the sum of the plants, insects and animals rates, read again on every
 * DefineFinalValuePerSec call. It has no world-object scan of its own, so ForceResetValues has no
 * effect on it.
 */
using System.Collections.Generic;
using UnityEngine;
using static SpaceCraft.DataConfig;

namespace SpaceCraft
{
    public class WorldUnitBiomass : WorldUnit
    {
        private WorldUnit unitPlants;
        private WorldUnit unitInsects;
        private WorldUnit unitAnimals;

        public WorldUnitBiomass(float _startingValue, List<string> _unitsLabels, WorldUnitType _unitType, WorldUnit _unitPlants, WorldUnit _unitInsects, WorldUnit _unitAnimals) :
            base(_startingValue, _unitsLabels, _unitType)
        {
            Managers.GetManager<WorldUnitsHandler>();
            unitPlants = _unitPlants;
            unitInsects = _unitInsects;
            unitAnimals = _unitAnimals;
        }
        public override void DefineFinalValuePerSec()
        {
            // In the handler's list, biomass comes before plants, insects and animals, so in each
            // pass it reads the rates they had after the previous pass.
            increaseValuePerSec = unitPlants.GetIncreaseValuePersSec() + unitInsects.GetIncreaseValuePersSec() + unitAnimals.GetIncreaseValuePersSec();
            decreaseValuePerSec = unitPlants.GetDecreaseValuePersSec() + unitInsects.GetDecreaseValuePersSec() + unitAnimals.GetDecreaseValuePersSec();
            base.DefineFinalValuePerSec();
        }
    }
}
