using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// The map opens with the map chip and, once a map rocket is in orbit, shows its view centred on the player
    /// with the ore veins' markers (the nearest the landing site's iron vein); a teleporter named by play is listed by that
    /// name, and a teleporter sends the player to another with its sound. Higher map rockets let the map zoom out
    /// further, and the fourth tier moves it. The compass shows with its chip, out of windows.
    /// </summary>
    public class MapTeleporterTests
    {
        [Fact]
        public void MapShowsAndTeleporterMovesThePlayer()
        {
            using (HostRun host = new HostRun())
            {
                // Without the compass chip the compass stays hidden, also once a window has closed.
                string output = host.Run("click Play", "click NewGameButton", "type GameMode Creative", "click Create", "click OpenSave", "wait 1",
                    "where Compass", "OpenInventory", "wait 0.3", "CloseUi", "wait 0.3", "where Compass", "Escape", "click PauseSave", "quit");
                Assert.DoesNotContain("Compass at", output);
                string save = Path.Combine(host.DataPath, "Creative-1.json");
                // South-west of the first landing site, one teleporter stands by the player, another far away.
                new SaveEdit(save).Player("540,1,470").WorldObject(300000001, "MapChip").WorldObject(300000002, "RocketMap1")
                    .WorldObject(300000003, "Teleporter1", "541.8,0,470").WorldObject(300000004, "Teleporter1", "1540,0,1520", 0, "FarAway")
                    .WorldObject(300000005, "Teleporter1", "540,0,472.7").WorldObject(300000008, "CompassChip").Fill(2, 300000001, 300000008).Write();
                // The third, in front of the player, is named from its text button.
                output = host.Run("click Play", "click OpenSave", "wait 1", "where Compass", "ShowMap", "wait 0.3", "where Compass", "screen",
                    "ShowMap", "wait 0.3", "where Compass",
                    "aim TextButton", "wait 0.3", "Action", "wait 0.3", "type TextInputField Home", "CloseUi", "wait 0.3",
                    "aim Teleporter1(Clone)", "wait 0.3", "Action", "wait 0.3", "screen", "click FarAway", "wait 2", "Escape", "click PauseSave", "quit");
                // With the chip the compass shows, but not while a window is open.
                Assert.Equal(new[] { "Compass at", "(where Compass: nothing", "Compass at" }, Regex.Matches(output, @"Compass at|\(where Compass: nothing").Select(m => m.Value));
                Assert.Contains("Title: Map", output);
                Assert.Contains("Label: MapZoomIn", output);
                Assert.Contains("MapView: 540:470, 300 m around", output);
                Assert.Contains("MapView > MapMarker: [Iron] at 550:494", output);
                Assert.Contains("DestinationName: FarAway", output);
                Assert.Contains("DestinationName: Home", output);
                Assert.Contains("Playing TeleportSound: Teleport", output);
                Assert.Contains("\"playerPosition\":\"1540,", File.ReadAllText(save));

                // A second-tier map rocket lets the map zoom out three steps; only the fourth tier shows the move arrows.
                new SaveEdit(save).WorldObject(300000006, "RocketMap2").Write();
                output = host.Run("click Play", "click OpenSave", "wait 1", "ShowMap", "wait 0.3", "click MapZoomIn", "click MapZoomIn", "click MapZoomIn",
                    "click MapZoomIn", "wait 0.3", "screen", "quit");
                Assert.Contains(", 937.5 m around", output);
                Assert.DoesNotContain("Label: MapLeft", output);

                // The wreck's sign, east of the first landing site, shows its own coordinates.
                new SaveEdit(save).Player("578.2,2.67,494.1").WorldObject(300000007, "RocketMap4").Write();
                output = host.Run("click Play", "click OpenSave", "wait 1", "screen", "ShowMap", "wait 0.3", "screen", "quit");
                Assert.Contains("WreckCoordinates: 578: | 4: | 494", output);
                Assert.Contains("Label: MapLeft", output);
            }
        }
    }
}
