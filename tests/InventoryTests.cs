using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>Job 7: a container gives items to the backpack; equipping moves an item to the equipment with its effect, unequipping undoes it.</summary>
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
                string[] parts = output.Split("Title: ");
                Assert.Contains("PlayerInventory > InventoryBlock(Clone)/groupImage: [Backpack1]", parts[1]);
                Assert.Contains("ContainerInventory > InventoryBlock(Clone)/groupImage: [Iron]", parts[1]);
                Assert.DoesNotContain("ContainerInventory > InventoryBlock(Clone)/groupImage: [Backpack1]", parts[1]);
                Assert.Contains("Equipped > InventoryBlock(Clone)/groupImage: [OxygenTank1]", parts[2]);
                Assert.Contains(" of 175", parts[2]);
                Assert.Contains("Backpack > InventoryBlock(Clone)/groupImage: [OxygenTank1]", parts[3]);
                Assert.Contains("Oxygen/gaugeSlider: ", parts[3]);
                Assert.DoesNotContain(" of 175", parts[3]);
            }
        }
    }
}
