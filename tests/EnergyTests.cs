using System.Linq;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// A wind turbine cannot feed a food grower: the lack of energy is told, the terraformation screen's energy
    /// window lists what produces and what uses it, and the grower stops. A second turbine built brings the energy
    /// back, which is told, and the grower grows again.
    /// </summary>
    public class EnergyTests
    {
        [Fact]
        public void MachinesStopWithoutEnoughEnergyAndRestartWhenMoreIsBuilt()
        {
            using (HostRun host = new HostRun())
            {
                new TestSave().Machine("WindTurbine1", -6f, 10f).Machine("ScreenTerraformation", 2.5f, 0f).Machine("FoodGrower1", 6f, 8f, "", 50, "SeedVegetable1")
                    .Backpack("Iron", "Iron", "Aluminium").Equipment("MultiToolBuild1").Write(host.DataPath);
                string output = host.Run("click Play", "click OpenSave", "wait 1.2", "screen", "aim ScreenTerraformation(Clone)", "wait 0.3",
                    "Action", "wait 0.3", "screen", "CloseUi", "wait 10", "Escape", "click PauseSave", "quit");
                Assert.Contains("HoverText: Not enough energy!", output);
                Assert.Contains("NoEnergyText: No energy", output);
                Assert.Contains("ProductionList > UiGroupLine(Clone)/imageContainer: [WindTurbine1]", output);
                Assert.Contains("ConsumptionList > UiGroupLine(Clone)/imageContainer: [FoodGrower1]", output);
                Assert.Contains("labelText: -2.00 kW", output);
                Assert.Equal(50, TestSave.Read(host.DataPath, out _).Object("FoodGrower1").grwth);

                output += host.Run("click Play", "click OpenSave", "wait 1.2", "aim FoodGrower1(Clone)", "OpenConstruction", "wait 0.3", "click WindTurbine1", "wait 0.5",
                    "LookDirection 0 -500", "wait 0.3", "Action", "wait 1", "screen", "wait 15", "Escape", "click PauseSave", "quit");
                Assert.Contains("HoverText: Energy restored", output);
                TestSave save = TestSave.Read(host.DataPath, out _);
                Assert.Equal(2, save.Objects.Count(o => o.gId == "WindTurbine1"));
                Assert.True(save.Object("FoodGrower1").grwth > 50, "the food grower grows again");
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
