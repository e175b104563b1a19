/*
 * Runs one scripted game that opens the pod's craft station with an empty backpack and clicks
 * Backpack1, mines two iron rocks and opens the inventory, then crafts Backpack1 again and opens
 * the inventory. Splitting the output on "Title: " puts the station's first screen in part 1, the
 * inventory after mining in part 2 and the inventory after the second craft in part 3.
 */
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>The pod's craft station lists its recipes; a recipe crafts only with its ingredients in the backpack.</summary>
    public class CraftTests
    {
        [Fact]
        public void StationCraftsFromTheBackpacksIngredients()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 3",
                    "aim CraftStation", "wait 0.3", "Action", "wait 0.5", "click Backpack1", "wait 0.5", "screen", "CloseUi", "wait 0.5",
                    "aim IronRock1", "Move 0 1", "wait 1", "Move 0 0", "aim IronRock1", "wait 0.3", "Action", "wait 2", "Move 0 -1", "wait 1", "Move 0 0",
                    "aim IronRock2", "Move 0 1", "wait 1", "Move 0 0", "aim IronRock2", "wait 0.3", "Action", "wait 2", "Move 0 -1", "wait 1", "Move 0 0",
                    "OpenInventory", "screen", "CloseUi", "wait 0.5",
                    "aim CraftStation", "wait 0.3", "Action", "wait 0.5", "click Backpack1", "wait 0.5", "OpenInventory", "screen", "quit");
                string[] parts = output.Split("Title: ");
                Assert.StartsWith("Pod craft station", parts[1]);
                Assert.Contains("CraftGrid/New Game Object: [Backpack1]", parts[1]);
                // No backpack block on the first screen: the first craft, without ingredients,
                // added nothing.
                Assert.DoesNotContain("Backpack > ", parts[1]);
                Assert.Contains("Backpack > InventoryBlock(Clone)/groupImage: [Iron]", parts[2]);
                Assert.Contains("Backpack > InventoryBlock(Clone)/groupImage: [Backpack1]", parts[3]);
                // After the second craft the backpack holds Backpack1 and no iron, so the iron was
                // used as its ingredients.
                Assert.DoesNotContain("[Iron]", parts[3]);
            }
        }
    }
}
