using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// The language chosen in the intro's options is kept, applied in the game, and switched back from the pause
    /// menu's options, where autorun and the field of view are set too: applied, the player runs at once; at the next
    /// start the options show them kept and the player runs again.
    /// </summary>
    public class OptionsTests
    {
        [Fact]
        public void OptionsAreKeptAndAppliedNowAndAtTheNextStart()
        {
            using (HostRun host = new HostRun())
            {
                string first = host.Run("click OptionsButton", "type Language Français", "click BackFromOptions", "screen", "quit");
                Assert.Contains("Label: Jouer", first);
                string output = host.Run("screen", "click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 3",
                    "Escape", "wait 0.5", "screen", "click PauseOptions", "wait 0.5", "screen", "type Language English",
                    "click ControlsTabButton", "click AutoRun", "type Fov 1", "click OptionsApply", "wait 0.5", "screen",
                    "click PauseResume", "Move 0 1", "wait 1", "Move 0 0", "screen", "quit");
                string[] screens = output.Split("Label: Jouer");
                Assert.Equal(2, screens.Length);
                Assert.Contains("InformationText: Équiper: Sac à dos", output);
                // The tutorial's goals follow the language switched during play.
                Assert.Contains("InformationText: Equip: Backpack", output);
                Assert.Contains("Label: Sauvegarder", output);
                Assert.Contains("Language: [Français]", output);
                Assert.Contains("Label: Save", output.Substring(output.IndexOf("Language: [Français]")));
                List<Vector3> at = MoveTests.Positions(output);
                Assert.InRange(at[3].z - at[2].z, 7f, 9f);
                string next = host.Run("click OptionsButton", "click ControlsTabButton", "screen", "click BackFromOptions", "click Play", "click OpenSave",
                    "wait 2", "screen", "Move 0 1", "wait 1", "Move 0 0", "screen", "quit");
                Assert.Contains("ControlsTab/Fov: 1 of 1", next);
                at = MoveTests.Positions(next);
                Assert.InRange(at[1].z - at[0].z, 7f, 9f);
                Assert.DoesNotContain("Exception", output + next);
            }
        }
    }
}
