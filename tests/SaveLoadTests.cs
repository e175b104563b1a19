/*
 * Picks up the loose water bottle, saves and quits from the pause menu, then reopens the save. The
 * player's position and backpack are checked in the printed screens and in the save file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>The pause menu's Save writes the save, Quit returns to the intro, and the save loads back the same world.</summary>
    public class SaveLoadTests
    {
        [Fact]
        public void PauseSaveAndQuitThenOpenBringsBackPlayerAndBackpack()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 3",
                    "aim LooseWaterBottle", "Move 0 1", "wait 0.5", "Move 0 0", "aim LooseWaterBottle", "wait 0.3", "Action", "wait 1", "screen",
                    "Escape", "click PauseSave", "click PauseQuit", "wait 1", "screen",
                    "click Play", "click OpenSave", "wait 3", "screen", "OpenInventory", "screen", "quit");
                List<Vector3> at = MoveTests.Positions(output);
                // Four screens are taken, but the intro screen prints no position, so three
                // remain: before saving, after reopening, and with the inventory open.
                Assert.Equal(3, at.Count);
                // The position before saving equals the one after reopening, so the saved position
                // came back unchanged.
                Assert.Equal(at[0], at[1]);
                Assert.Contains("Label: Play", output);
                Assert.Contains("Backpack > InventoryBlock(Clone)/groupImage: [WaterBottle1]", output);
                Assert.Contains("\"WaterBottle1\"", File.ReadAllText(Path.Combine(host.DataPath, "Standard-1.json")));
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
