/*
 * Writes a TestSave with a reactor, the unlock screen, five heaters and a blueprint chip in the
 * backpack. Runs the game on it to decode the chip and wait for the solar panel unlock, then reads
 * the saved file back.
 */
using System.Collections.Generic;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// The blueprint screen's window shows the unlocks of each unit and decodes a blueprint chip into a tier-1
    /// blueprint; when the heaters raise the terraformation past 2500 Ti the solar panel unlocks and its alert pops.
    /// </summary>
    public class UnlockTests
    {
        [Fact]
        public void ChipDecodesAndWorldValuesUnlockTheSolarPanel()
        {
            using (HostRun host = new HostRun())
            {
                // A starting heat of 2430 leaves the 70 still needed to reach 2500 for the heaters
                // to supply during the 8-second wait.
                TestSave save = new TestSave(0f, 2430f).Machine("NuclearReactor1", -12f, 16f).Machine("ScreenUnlockables", 2.5f, 0f).Backpack("BlueprintT1");
                for (int i = 0; i < 5; i++)
                {
                    // The heaters stand in a row 16 m east of the pod, at north offsets 0, 4, 8,
                    // 12 and 16 m.
                    save.Machine("Heater2", 16f, 4f * i);
                }
                save.Write(host.DataPath);
                string output = host.Run("click Play", "click OpenSave", "wait 1", "aim ScreenUnlockables(Clone)", "wait 0.3", "Action", "wait 0.3",
                    "screen", "click BlueprintDecode", "wait 1.5", "screen", "wait 8", "screen", "Escape", "click PauseSave", "quit");
                Assert.Contains("Chips > ChipsGrid/ImageChip: [BlueprintT1]", output);
                Assert.Contains("UnlockablesTerraformation > GroupDisplayer(Clone)/image: [Grower1]", output);
                Assert.Contains("UnlockablesTerraformation > GroupDisplayer(Clone)/image: [SolarPanel1, dimmed]", output);
                TestSave saved = TestSave.Read(host.DataPath, out JsonablePlayerState player);
                Assert.Contains(player.unlockedGroups, new[] { "CompassChip", "MapChip", "MultiToolMineSpeed1", "EquipmentIncrease1", "AirFilter1" });
                // Write gives the backpack inventory id 1; finding it empty shows the decode used
                // up the chip.
                Assert.Empty(saved.Contents("", 1));
                // The popups come in the order shown: the decoded blueprint's first, then the
                // solar panel's.
                List<string> popups = TestSave.Lines(output, "textPlaceholder");
                Assert.Equal(2, popups.Count);
                Assert.StartsWith("New blueprint unlocked : ", popups[0]);
                Assert.NotEqual("New blueprint unlocked : Solar Panel", popups[0]);
                Assert.Equal("New blueprint unlocked : Solar Panel", popups[1]);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
