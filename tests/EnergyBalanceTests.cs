/*
 * Builds an energy unit and an oxygen unit tied to it directly, with no game run, over world
 * objects made from constructible data holding per-second rates. Each check sets the world's
 * objects, defines both units' rates from them again, and computes ten seconds of oxygen.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// The rule jobs 11 and 12 rest on: the world units count their rates from what is built, and oxygen grows only
    /// while the built energy production is above its use.
    /// </summary>
    public class EnergyBalanceTests
    {
        /// <summary>
        /// Makes a world object whose constructible data carries the given rates; a negative energy
        /// rate is a use.
        /// </summary>
        private static WorldObject Built(int _id, float _oxygen, float _energy)
        {
            GroupDataConstructible data = ScriptableObject.CreateInstance<GroupDataConstructible>();
            data.id = "Machine" + _id;
            data.unitGenerationOxygen = _oxygen;
            data.unitGenerationEnergy = _energy;
            return new WorldObject(_id, new GroupConstructible(data));
        }

        [Fact]
        public void OxygenGrowsOnlyWhileEnergyIsEnough()
        {
            List<string> labels = new List<string> { "u" };
            WorldUnit energy = new WorldUnitEnergy(0f, labels, DataConfig.WorldUnitType.Energy);
            WorldUnit oxygen = new WorldUnitOxygen(0f, labels, energy, DataConfig.WorldUnitType.Oxygen);
            WorldObject vegetube = Built(201000001, 0.25f, -0.5f);
            WorldObject turbine = Built(201000002, 0f, 1.2f);
            WorldObjectsHandler.SetAllWorldObjects(new List<WorldObject> { vegetube, turbine });
            energy.DefineFinalValuePerSec();
            oxygen.DefineFinalValuePerSec();
            // The grower uses 0.5 and the turbine gives 1.2, so energy is 0.7 above its use and
            // oxygen grows 0.25 per second: 0.25 × 10 = 2.5.
            oxygen.Compute(10f);
            Assert.Equal(2.5f, oxygen.GetValue(), 3);

            WorldObjectsHandler.SetAllWorldObjects(new List<WorldObject> { vegetube });
            energy.DefineFinalValuePerSec();
            oxygen.DefineFinalValuePerSec();
            oxygen.Compute(10f);
            Assert.False(energy.IsIncreasing());
            // Without the turbine the energy rate is -0.5, so oxygen stays at the 2.5 it had.
            Assert.Equal(2.5f, oxygen.GetValue(), 3);
        }
    }
}
