using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// Job 11: a wind turbine cannot feed an ore extractor: the lack of energy is told, the terraformation screen's
    /// energy window lists what produces and what uses it, and the machines stop (the food grower does not grow).
    /// </summary>
    public class EnergyTests
    {
        [Fact]
        public void WithoutEnoughEnergyTheAlertShowsAndMachinesStop()
        {
            using (HostRun host = new HostRun())
            {
                new TestSave().Machine("WindTurbine1", -6f, 10f).Machine("OreExtractor1", 8f, 4f).Machine("ScreenTerraformation", 2.5f, 0f)
                    .Machine("FoodGrower1", 6f, 8f, "", 50, "SeedVegetable1").Write(host.DataPath);
                string output = host.Run("click Play", "click OpenSave", "wait 1.2", "screen", "aim ScreenTerraformation(Clone)", "wait 0.3",
                    "Action", "wait 0.3", "screen", "CloseUi", "wait 20", "Escape", "click PauseSave", "quit");
                Assert.Contains("HoverText: Not enough energy!", output);
                Assert.Contains("NoEnergyText: No energy", output);
                Assert.Contains("ProductionList > UiGroupLine(Clone)/imageContainer: [WindTurbine1]", output);
                Assert.Contains("ConsumptionList > UiGroupLine(Clone)/imageContainer: [OreExtractor1]", output);
                Assert.Contains("labelText: -10.00 kW", output);
                Assert.Equal(50, TestSave.Read(host.DataPath, out _).Object("FoodGrower1").grwth);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
