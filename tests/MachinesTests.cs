using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// Powered machines of a save work: the ore extractor over the landing site's vein (sped up by the optimizer's
    /// two fuses) extracts and mines the vein, the auto-crafter crafts what is chosen on its selector from what lies in
    /// range, growers grow and the food grower yields, the tree spreader grows its trees within 6 m, butterflies fly over
    /// their farm, a floater in the lake floats at its surface, the recipe converter converts, and its ghost does nothing.
    /// The destructor empties itself when filled with its setting on, and on its button; a floater is built on the lake.
    /// </summary>
    public class MachinesTests
    {
        [Fact]
        public void PoweredMachinesExtractCraftGrowAndConvert()
        {
            using (HostRun host = new HostRun())
            {
                new TestSave().Machine("NuclearReactor1", -12f, 16f).Machine("AutoCrafter1", 0f, 3f).Machine("Container1", 3f, 6f, "", 0, "Iron", "Aluminium")
                    .Machine("OreExtractor1", -6f, 0f).Machine("Optimizer1", -10f, -6f, "", 0, "FuseProduction1", "FuseProduction1")
                    .Machine("Grower1", 8f, 8f, "", 90, "SeedPlant1").Machine("FoodGrower1", 11f, 8f, "", 90, "SeedVegetable1")
                    .Machine("Converter1", 24f, 8f, "Iridium", 95, "Iron").Machine("TreeSpreader1", 20f, 20f, "", 0, "SeedTree1")
                    .Machine("ButterflyFarm1", 8f, 20f, "", 0, "Larvae1").Machine("Floater1", 60f, 0f)
                    .Machine("Destructor1", -3f, 1f, "", 0, "Ice", "Ice", "Ice", "Ice", "Ice", "Ice", "Ice", "Ice", "Ice").Backpack("Ice", "Silicon")
                    .Write(host.DataPath);
                string output = host.Run("click Play", "click OpenSave", "wait 2", "aim Selector", "wait 0.3", "Action", "wait 0.3",
                    "click GroupSelectorOpen", "click Alloy", "screen", "CloseUi", "wait 32", "where SeedTree1(Clone)", "where Butterfly1(Clone)",
                    "where Floater1(Clone)", "Escape", "click PauseSave", "Escape", "wait 0.3",
                    "aim Destructor1(Clone)", "wait 0.3", "Action", "wait 0.3", "click AutoDestroyOn", "click PlayerInventory Ice", "click PlayerInventory Silicon",
                    "screen", "CloseUi", "wait 0.3", "aim DestroyButton", "wait 0.3", "Action", "wait 0.3", "aim Destructor1(Clone)", "wait 0.3", "Action",
                    "wait 0.3", "screen", "CloseUi", "aim OreExtractor1(Clone)", "Move 0 1", "wait 0.5", "Move 0 0", "aim OreExtractor1(Clone)", "wait 0.3",
                    "Action", "wait 0.3", "screen", "CloseUi", "wait 0.3",
                    "DevSecretKey 1", "TogglePlayMode", "DevSecretKey 0", "OpenConstruction", "wait 0.3", "click Converter1", "wait 2.5", "screen",
                    "aim Lake", "Move 0 1", "wait 11", "Move 0 0", "LookDirection 0 -300", "OpenConstruction", "wait 0.3", "click Floater1", "wait 0.3",
                    "Action", "wait 0.3", "screen", "quit");
                Assert.Contains("GroupSelector > GroupSelectorSelected/image: [Alloy]", output);
                TestSave save = TestSave.Read(host.DataPath, out _);
                List<string> extracted = save.Contents("OreExtractor1");
                Assert.Single(extracted);
                Assert.Contains(extracted[0], new[] { "Iron", "Cobalt", "Titanium", "Silicon", "Magnesium", "Aluminium" });
                Assert.Contains("Alloy", save.Contents("AutoCrafter1"));
                Assert.Equal(100, save.Object("Grower1").grwth);
                Assert.NotNull(save.Object("Vegetable1"));
                Assert.True(save.Object("TreeSpreader1").grwth > 0, "the tree spreader grows its trees");
                Assert.InRange(Flat(Where(output, "SeedTree1(Clone)") - (TestSave.site + new Vector3(20f, 0f, 20f))), 0f, 6f);
                Assert.InRange(Flat(Where(output, "Butterfly1(Clone)") - (TestSave.site + new Vector3(8f, 0f, 20f))), 0f, 7f);
                // The lake's surface is at 1 m; the floater keeps 0.25 under it, bobbing 0.1 m, and is saved there.
                Assert.InRange(Where(output, "Floater1(Clone)").y, 0.6f, 0.9f);
                Assert.Equal("618.2,0.75,494.1", save.Object("Floater1").pos);
                Assert.Equal(new[] { "Iridium" }, save.Contents("Converter1"));
                string[] screens = output.Split("Title: Container");
                // The ice that fills the destructor is destroyed with the rest, with its sound; the silicon put in after
                // is destroyed by the button.
                Assert.Equal(4, screens.Length);
                Assert.Contains("ContainerInventory > InventoryBlock(Clone)/groupImage: [Silicon]", screens[1]);
                Assert.DoesNotContain("[Ice]", screens[1]);
                Assert.Contains("Playing DestroySound: DestroyContent", screens[1]);
                Assert.DoesNotContain("[Silicon]", screens[2]);
                // The vein's last ore is what the extractor's window shows it mining.
                Assert.Contains("GroupLoading > GroupDisplayer(Clone)/image: [Titanium]", screens[3]);
                // The converter's ghost, shown from the construction window, checks no recipe.
                Assert.Contains("Played soundContainerConstruction: createGhost", screens[3]);
                // A floater's ghost goes down on the lake.
                Assert.Contains("Played soundContainerConstruction: buildGhost", screens[3]);
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>Where `where _name` found the object.</summary>
        private static Vector3 Where(string _output, string _name)
        {
            Match at = Regex.Match(_output, Regex.Escape(_name) + @" at ([-\d.]+),([-\d.]+),([-\d.]+),");
            Assert.True(at.Success, _name + " found");
            return new Vector3(Number(at.Groups[1].Value), Number(at.Groups[2].Value), Number(at.Groups[3].Value));
        }

        private static float Number(string _text)
        {
            return float.Parse(_text, CultureInfo.InvariantCulture);
        }

        private static float Flat(Vector3 _offset)
        {
            return new Vector2(_offset.x, _offset.z).magnitude;
        }
    }
}
