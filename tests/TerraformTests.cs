using System.Collections.Generic;
using System.Globalization;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// Powered heaters, a vegetube, a drill, a grower, a butterfly farm and a fish farm raise heat, oxygen,
    /// pressure and biomass (plants, insects and animals), so the terraformation passes from the lakes into the moss
    /// stage: the stage screen shows it and the moss starts to cover the ground's layer. Before the liquid water stage
    /// the lake lies low under an ice sheet; past the lakes stage it has risen and the ice is gone. A sign shows the
    /// blue sky stage's value when aimed at.
    /// </summary>
    public class TerraformTests
    {
        [Fact]
        public void MachinesRaiseTheWorldValuesIntoTheMossStage()
        {
            using (HostRun host = new HostRun())
            {
                // Before the liquid water stage: the lake lies low under its ice sheet; the stage sign and the balancing window tell the stages.
                new TestSave(0f, 200000f).Write(host.DataPath);
                string before = host.Run("click Play", "click OpenSave", "wait 1", "where Lake", "where IceSheet", "aim StageSign", "Move 0 1", "wait 2", "Move 0 0",
                    "aim StageSign", "wait 0.2", "screen", "DevSecretKey 1", "ToggleBalancing", "DevSecretKey 0", "screen", "quit");
                Assert.Contains("Lake at 618.2,-1,494.1", before);
                Assert.Contains("IceSheet at 618.2,1,494.1", before);
                Assert.Contains("textContainer: Blue sky : 10.00 kTi", before);
                Assert.Contains("WaterInfos: Lake : Liquid water > Lakes", before);
                Assert.DoesNotContain("Exception", before);
                TestSave save = new TestSave(0f, 1199850f).Machine("NuclearReactor1", -12f, 16f).Machine("ScreenTerraStage", 0f, 2.5f)
                    .Machine("Vegetube2", 8f, 4f).Machine("Drill2", 8f, 8f).Machine("Grower1", 12f, 4f, "", 0, "SeedPlant1")
                    .Machine("ButterflyFarm1", 12f, 10f, "", 0, "Larvae1").Machine("FishFarm1", 12f, 16f, "", 0, "FishEgg1");
                for (int i = 0; i < 5; i++)
                {
                    save.Machine("Heater2", 16f, 4f * i);
                }
                save.Write(host.DataPath);
                string output = host.Run("click Play", "click OpenSave", "wait 2", "where Lake", "where IceSheet", "screen", "wait 18", "screen", "Escape", "click PauseSave", "quit");
                Assert.Equal(new[] { "Lakes", "Moss" }, TestSave.Lines(output, "CurrentStageName"));
                // Past the lakes stage, the lake has risen 3 m and its ice is gone.
                Assert.Contains("Lake at 618.2,2,494.1", output);
                Assert.Contains("(where IceSheet: nothing there)", output);
                Assert.Equal(new[] { "Moss", "Herbs" }, TestSave.Lines(output, "NextStageName"));
                foreach (string unit in new[] { "Oxygen", "Pressure", "Biomass" })
                {
                    List<string> values = TestSave.Lines(output, "Hud" + unit);
                    Assert.True(Value(values[1]) > Value(values[0]), unit + " grows");
                }
                TestSave saved = TestSave.Read(host.DataPath, out _);
                Assert.True(saved.WorldState.unitHeatLevel > 1199850f + 150f, "heat grows");
                Assert.True(saved.WorldState.unitPlantsLevel > 0f && saved.WorldState.unitInsectsLevel > 0f, "plants and insects grow");
                Assert.True(saved.WorldState.unitAnimalsLevel > 0f, "animals grow");
                JsonableTerrainLayer ground = Assert.Single(saved.TerrainLayers);
                Assert.True(ground.colorBaseLerp > 0, "the moss covers the ground");
                Assert.DoesNotContain("Exception", output);
            }
        }

        private static float Value(string _text)
        {
            return float.Parse(_text.Split(' ')[0], CultureInfo.InvariantCulture);
        }
    }
}
