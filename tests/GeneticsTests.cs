using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// A seed and a larva put from the backpack into the DNA manipulator are analysed, the matching recipe is
    /// sequenced, and once sequenced it holds the new item. The incubator and the oven work the same way in their own
    /// modes: a larva and water become fish eggs (shown as the window's egg group), a vegetable and water a soup.
    /// </summary>
    public class GeneticsTests
    {
        [Fact]
        public void SeedAndLarvaeAreSequencedIntoAGoldenSeed()
        {
            using (HostRun host = new HostRun())
            {
                host.Run("click Play", "click NewGameButton", "type GameMode Creative", "click Create", "click OpenSave", "wait 1", "Escape", "click PauseSave", "quit");
                string save = Path.Combine(host.DataPath, "Creative-1.json");
                // Plants and insects far enough for the recipes; a powered DNA manipulator before the player, an incubator
                // on its left, an oven on its right, and what each needs in the backpack.
                new SaveEdit(save).Player("1500,1,1483").WorldUnit("unitPlantsLevel", 600).WorldUnit("unitInsectsLevel", 600)
                    .WorldObject(300000001, "DNAManipulator", "1500,0,1486", 300000001).Inventory(300000001, 4, new int[0])
                    .WorldObject(300000002, "SeedPlant1").WorldObject(300000003, "Larvae1").Fill(1, 300000002, 300000003)
                    .WorldObject(300000004, "Incubator1", "1497,0,1483", 300000004).Inventory(300000004, 4, new int[0])
                    .WorldObject(300000005, "Oven1", "1503,0,1483", 300000005).Inventory(300000005, 4, new int[0])
                    .WorldObject(300000009, "Larvae1").WorldObject(300000010, "WaterBottle1").WorldObject(300000011, "Vegetable1")
                    .WorldObject(300000012, "WaterBottle1").Fill(1, 300000009, 300000010, 300000011, 300000012)
                    .WorldObject(300000007, "NuclearReactor1", "1470,0,1470").WorldObject(300000008, "NuclearReactor1", "1460,0,1470").Write();
                string output = host.Run("click Play", "click OpenSave", "wait 1", "aim DNAManipulator(Clone)", "wait 0.3", "Action", "wait 0.3",
                    "click PlayerInventory SeedPlant1", "wait 0.3", "click PlayerInventory Larvae1", "wait 0.3", "click GeneticsAnalyze", "wait 1.5", "screen",
                    "CloseUi", "wait 0.3", "aim Incubator1(Clone)", "wait 0.3", "Action", "wait 0.3", "click PlayerInventory Larvae1", "wait 0.3",
                    "click PlayerInventory WaterBottle1", "wait 0.3", "click GeneticsAnalyze", "wait 1.5", "screen", "CloseUi", "wait 0.3",
                    "aim Oven1(Clone)", "wait 0.3", "Action", "wait 0.3", "click PlayerInventory Vegetable1", "wait 0.3", "click PlayerInventory WaterBottle1",
                    "wait 0.3", "click GeneticsAnalyze", "wait 1.5", "screen", "CloseUi", "wait 0.3", "Escape", "click PauseSave", "quit");
                Assert.Contains("SequencingText: Sequence", output);
                Assert.Contains("GroupLoading > GroupDisplayer(Clone)/image: [GoldenSeed]", output);
                Assert.Contains("GroupLoading > GroupDisplayer(Clone)/image: [FishEgg1]", output);
                Assert.Contains("GroupLoading > GroupDisplayer(Clone)/image: [VegetableSoup1]", output);
                Assert.DoesNotContain("Exception", output);
                string saved = File.ReadAllText(save);
                Assert.Matches("\"gId\":\"DNAManipulator\",\"liId\":300000001,\"liGrps\":\"GoldenSeed\"", saved);
                Assert.Matches("\"gId\":\"Incubator1\",\"liId\":300000004,\"liGrps\":\"FishEgg1\"", saved);
                Assert.Matches("\"gId\":\"Oven1\",\"liId\":300000005,\"liGrps\":\"VegetableSoup1\"", saved);
                // The sequencing takes a minute: the save is moved on to near its end.
                File.WriteAllText(save, Regex.Replace(saved, "(\"gId\":\"(DNAManipulator|Incubator1|Oven1)\"[^}]*\"grwth\":)[0-9.]+", "${1}97"));
                output = host.Run("click Play", "click OpenSave", "wait 6", "aim DNAManipulator(Clone)", "wait 0.3", "Action", "wait 0.3", "screen",
                    "CloseUi", "wait 0.3", "aim Incubator1(Clone)", "wait 0.3", "Action", "wait 0.3", "screen",
                    "CloseUi", "wait 0.3", "aim Oven1(Clone)", "wait 0.3", "Action", "wait 0.3", "screen", "quit");
                Assert.Contains("ContainerInventory > InventoryBlock(Clone)/groupImage: [GoldenSeed]", output);
                Assert.Contains("ContainerInventory > InventoryBlock(Clone)/groupImage: [FishEgg1]", output);
                Assert.Contains("ContainerInventory > InventoryBlock(Clone)/groupImage: [VegetableSoup1]", output);
                Assert.DoesNotContain("[SeedPlant1", output);
                Assert.DoesNotContain("ContainerInventory > InventoryBlock(Clone)/groupImage: [WaterBottle1", output);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
