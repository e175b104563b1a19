using System.Collections.Generic;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// Job 10: powered machines of a save work: the ore extractor (sped up by the optimizer's two fuses) extracts, the
    /// auto-crafter crafts what is chosen on its selector from what lies in range, growers grow and the food grower
    /// yields, the tree spreader grows its trees, the recipe converter converts, and its ghost does nothing.
    /// </summary>
    public class MachinesTests
    {
        [Fact]
        public void PoweredMachinesExtractCraftGrowAndConvert()
        {
            using (HostRun host = new HostRun())
            {
                new TestSave().Machine("NuclearReactor1", -12f, 16f).Machine("AutoCrafter1", 0f, 3f).Machine("Container1", 3f, 6f, "", 0, "Iron", "Aluminium")
                    .Machine("OreExtractor1", 22f, -4f).Machine("Optimizer1", 18f, -8f, "", 0, "FuseProduction1", "FuseProduction1")
                    .Machine("Grower1", 8f, 8f, "", 90, "SeedPlant1").Machine("FoodGrower1", 11f, 8f, "", 90, "SeedVegetable1")
                    .Machine("Converter1", 24f, 8f, "Iridium", 95, "Iron").Machine("TreeSpreader1", 20f, 20f, "", 0, "SeedTree1")
                    .Machine("ButterflyFarm1", 8f, 20f, "", 0, "Larvae1").Machine("Beacon1", -3f, 10f).Machine("Floater1", 6f, 14f)
                    .Write(host.DataPath);
                string output = host.Run("click Play", "click OpenSave", "wait 2", "aim Selector", "wait 0.3", "Action", "wait 0.3",
                    "click GroupSelectorOpen", "click Alloy", "screen", "CloseUi", "wait 32", "Escape", "click PauseSave", "Escape", "wait 0.3",
                    "DevSecretKey 1", "TogglePlayMode", "DevSecretKey 0", "OpenConstruction", "wait 0.3", "click Converter1", "wait 2.5", "screen", "quit");
                Assert.Contains("GroupSelector > GroupSelectorSelected/image: [Alloy]", output);
                TestSave save = TestSave.Read(host.DataPath, out _);
                List<string> extracted = save.Contents("OreExtractor1");
                Assert.Single(extracted);
                Assert.Contains(extracted[0], new[] { "Iron", "Cobalt", "Titanium", "Silicon", "Magnesium", "Aluminium" });
                Assert.Contains("Alloy", save.Contents("AutoCrafter1"));
                Assert.Equal(100, save.Object("Grower1").grwth);
                Assert.NotNull(save.Object("Vegetable1"));
                Assert.True(save.Object("TreeSpreader1").grwth > 0, "the tree spreader grows its trees");
                Assert.Equal(new[] { "Iridium" }, save.Contents("Converter1"));
                // The converter's ghost, shown from the construction window, checks no recipe.
                Assert.Contains("Played soundContainerConstruction: createGhost", output);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
