using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>Job 25: the supply crate beside the loot crate holds two to four items that InventoryLootHandler chose from the barren stage's loot.</summary>
    public class LootTests
    {
        private static readonly string[] barrenLoot =
        {
            "Iron", "Magnesium", "Silicon", "WaterBottle1", "OxygenCapsule1", "Cobalt", "Titanium", "Vegetable1", "SeedVegetable1", "Ice",
            "Aluminium", "SeedPlant1", "BlueprintT1", "Circuit", "Uranium", "Iridium", "Backpack1", "TokenCard", "Osmium"
        };

        [Fact]
        public void SupplyCrateHoldsLootOfTheStage()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 2",
                    "aim SupplyCrate", "Move 0 1", "wait 5.5", "Move 0 0", "aim SupplyCrate", "wait 0.3", "Action", "wait 0.5", "screen", "quit");
                Assert.Contains("Title: Container", output);
                string[] loot = Regex.Matches(output, @"ContainerInventory > InventoryBlock\(Clone\)/groupImage: \[(\w+)\]").Select(m => m.Groups[1].Value).ToArray();
                Assert.InRange(loot.Length, 2, 4);
                Assert.All(loot, item => Assert.Contains(item, barrenLoot));
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
