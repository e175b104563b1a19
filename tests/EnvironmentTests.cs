using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// A music of the game's plays and windows sound as they open and close. Walking into the sector east of
    /// the pod loads its scene (the wreck's sign shows): its door opens as the player comes near and closes as the
    /// player steps back, the wreck's fog holds inside; its hatch, aimed at, offers to open and moves the player inside;
    /// walking out unloads it. Meanwhile the night falls.
    /// </summary>
    public class EnvironmentTests
    {
        [Fact]
        public void SectorDoorVolumeAndNightFollowThePlayerAndTime()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 1", "OpenInventory", "wait 0.2", "click #0", "screen",
                    "OpenInventory", "aim LootCrate", "Move 0 1", "wait 2", "Move 0 0", "click #1", "where WreckDoor", "screen",
                    "aim SectorEnter", "Move 0 1", "wait 4.5", "Move 0 0", "wait 1", "click #2", "where WreckDoor", "screen",
                    "Move 0 -1", "wait 0.8", "Move 0 0", "wait 1", "click #3", "where WreckDoor", "screen",
                    "aim WreckHatch", "wait 0.3", "click #4", "screen", "Action", "wait 0.3", "where HatchDestination",
                    "aim LootCrate", "Move 0 1", "wait 3", "Move 0 0", "wait 0.5", "click #5", "screen", "quit");
                string[] screens = output.Split("(click #");
                Assert.Equal(7, screens.Length);
                Assert.Matches("Playing Musics: Music(Dunes|Wind|Stars)", screens[1]);
                Assert.Contains("Played soundContainerUi: uiOpenSound", screens[1]);
                Assert.Contains("Played soundContainerUi: uiCloseSound", screens[2]);
                Assert.Contains("(where WreckDoor: nothing there)", screens[2]);
                Assert.DoesNotContain("WreckSignText", screens[2]);
                Assert.Contains("WreckSignText: Wreck of the survey ship", screens[3]);
                // The wreck's fog (2 to 40), a little farther when a random storm blends in.
                Assert.InRange(Value(screens[3], @"fog 2 to ([\d.]+)"), 40f, 60f);
                Assert.Equal(3f, Value(screens[3], @"WreckDoor at [\d.]+,([\d.]+)") - Value(screens[4], @"WreckDoor at [\d.]+,([\d.]+)"), 2);
                Assert.Contains("WreckSignText", screens[4]);
                Assert.DoesNotContain("fog 2 to 40", screens[4]);
                Assert.Matches(@"HoverText: Open\s*\n", screens[5]);
                Assert.True(Value(screens[5], @"HatchDestination at \S+ ([\d.]+) m from the player") < 0.1f, "the hatch moves the player inside");
                Assert.DoesNotContain("WreckSignText", screens[6]);
                Assert.True(Value(screens[6], @"light ([\d.]+)") < Value(screens[1], @"light ([\d.]+)"), "the night falls");
                Assert.DoesNotContain("Exception", output);
            }
        }

        private static float Value(string _screen, string _pattern)
        {
            return float.Parse(Regex.Match(_screen, _pattern).Groups[1].Value, CultureInfo.InvariantCulture);
        }
    }
}
