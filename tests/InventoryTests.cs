/*
 * Checks the backpack and equipment against real runs of the game. The first run takes items from
 * the loot crate, equips a backpack and an oxygen tank, then unequips the tank. The second run
 * fills the supply crate with ten iron from the backpack and watches its lamp.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>A container gives items to the backpack; equipping moves an item to the equipment with its effect, unequipping undoes it.</summary>
    public class InventoryTests
    {
        [Fact]
        public void ContainerItemsAreTakenEquippedAndUnequipped()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 3",
                    "aim LootCrate", "Move 0 1", "wait 5.5", "Move 0 0", "aim LootCrate", "wait 0.3", "Action", "wait 0.5",
                    "click Backpack1", "wait 0.3", "click OxygenTank1", "wait 0.3", "screen", "CloseUi", "wait 0.5",
                    "OpenInventory", "wait 0.3", "click Backpack1", "wait 0.3", "click OxygenTank1", "wait 0.3", "screen", "CloseUi", "wait 0.5", "screen",
                    "OpenInventory", "wait 0.3", "click OxygenTank1", "wait 0.3", "screen", "CloseUi", "wait 0.5", "screen", "quit");
                // Each part begins at a window title, so parts 1 to 3 are the three windows opened
                // in turn, each followed by everything printed before the next title.
                string[] parts = output.Split("Title: ");
                Assert.Contains("PlayerInventory > InventoryBlock(Clone)/groupImage: [Backpack1]", parts[1]);
                Assert.Contains("ContainerInventory > InventoryBlock(Clone)/groupImage: [Iron]", parts[1]);
                Assert.DoesNotContain("ContainerInventory > InventoryBlock(Clone)/groupImage: [Backpack1]", parts[1]);
                Assert.Contains("Equipped > InventoryBlock(Clone)/groupImage: [OxygenTank1]", parts[2]);
                // With the oxygen tank equipped, " of 175" appears in this part; once the tank is
                // unequipped it must be gone.
                Assert.Contains(" of 175", parts[2]);
                Assert.Contains("Backpack > InventoryBlock(Clone)/groupImage: [OxygenTank1]", parts[3]);
                Assert.Contains("Oxygen/gaugeSlider: ", parts[3]);
                Assert.DoesNotContain(" of 175", parts[3]);
            }

            // The loot crate shows its content in its slots; the supply crate's lamp lights while it is full.
            using (HostRun host = new HostRun())
            {
                // This run only creates the save and quits, so the save exists to be edited before
                // the game is opened.
                host.Run("click Play", "click NewGameButton", "click Create", "quit");
                SaveEdit save = new SaveEdit(Path.Combine(host.DataPath, "Standard-1.json")).Player("566.2,2.67,521.1");
                // Ten iron objects get ids 300000001 to 300000010, and the same range is handed to
                // Fill.
                for (int i = 1; i <= 10; i++)
                {
                    save.WorldObject(300000000 + i, "Iron");
                }
                save.Fill(1, Enumerable.Range(300000001, 10).ToArray()).Write();
                string[] lines = { "click Play", "click OpenSave", "wait 2.5", "where Backpack1(Clone)", "aim SupplyCrate", "wait 0.3", "Action", "wait 0.5" };
                // Ten clicks move each iron from the backpack into the crate. FullLamp is looked
                // for once the crate is full, then again after one iron is taken back, when it
                // should be gone.
                string output = host.Run(lines.Concat(Enumerable.Repeat("click PlayerInventory Iron", 10))
                    .Concat(new[] { "where FullLamp", "click ContainerInventory Iron", "wait 0.3", "where FullLamp", "quit" }).ToArray());
                Assert.Contains("Backpack1(Clone) at 557.8,2.77,524.1", output);
                Assert.Contains("FullLamp at 566.2,3.87,524.1", output);
                Assert.Contains("(where FullLamp: nothing there)", output);
            }
        }
    }
}
