/*
 * Runs a new game through HostRun, loots the backpack and oxygen tank from the crate and equips
 * them, then reads the tutorial goals from two screen captures taken before and after the
 * equipping.
 */
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>The tutorial's goals show, and equipping the backpack and oxygen tank from the crate ticks theirs off.</summary>
    public class TutorialTests
    {
        [Fact]
        public void EquippingTicksOffTheTutorialGoals()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 3", "click #1", "screen",
                    "aim LootCrate", "Move 0 1", "wait 5.5", "Move 0 0", "aim LootCrate", "wait 0.3", "Action", "wait 0.5",
                    "click Backpack1", "wait 0.3", "click OxygenTank1", "wait 0.3", "CloseUi", "wait 0.5",
                    "OpenInventory", "wait 0.3", "click Backpack1", "wait 0.3", "click OxygenTank1", "wait 0.3", "CloseUi", "wait 1",
                    "click #2", "screen", "quit");
                // Each "click #N" finds no button and leaves a ": nothing there)" marker.
                // Splitting on it gives the text before #1, the screen after #1 and the screen
                // after #2. Any other such marker in the output would break the count of 3.
                string[] screens = output.Split(": nothing there)");
                Assert.Equal(3, screens.Length);
                Assert.Contains("InformationText: Equip: Backpack", screens[1]);
                Assert.Contains("InformationText: Equip: Oxygen Tank", screens[1]);
                Assert.DoesNotContain("Craft: Drill", screens[1]);
                Assert.DoesNotContain("Equip: Backpack", screens[2]);
                Assert.DoesNotContain("Equip: Oxygen Tank", screens[2]);
                Assert.Contains("InformationText: Equip: Construction Chip", screens[2]);
                Assert.Contains("InformationText: Craft: Drill", screens[2]);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
