using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// A constructible's ghost is placed where its constraints allow, takes its ingredients, and deconstructing
    /// gives them back; a habitat module snaps against another's wall on the grid, 4 m away toward each side, the corridor
    /// between them closed at its sides and breathable; a door fitted to its wall lets the player in to breathe; a new
    /// build can be hovered while it fades in.
    /// </summary>
    public class BuildTests
    {
        /// <summary>The heights of the containers the player built (scene ones have ids from 1000001 on).</summary>
        private static float[] BuiltContainerHeights(string _save)
        {
            return Regex.Matches(File.ReadAllText(_save), "\\{\"id\":(\\d+),\"gId\":\"Container1\"[^}]*\"pos\":\"([^\"]*)\"")
                .Where(m => !m.Groups[1].Value.StartsWith("100"))
                .Select(m => float.Parse(m.Groups[2].Value.Split(',')[1], CultureInfo.InvariantCulture)).ToArray();
        }

        [Fact]
        public void ContainerIsBuiltOnTheGroundAndDeconstructedBack()
        {
            using (HostRun host = new HostRun())
            {
                string save = Path.Combine(host.DataPath, "Standard-1.json");
                // Looking up, the ghost finds no ground and is not built; from the player's feet, 74 degrees up is 16 down.
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 3", "screen",
                    "aim LootCrate", "Move 0 1", "wait 5.5", "Move 0 0", "aim LootCrate", "wait 0.3", "Action", "wait 0.5",
                    "click MultiToolBuild1", "wait 0.3", "click MultiToolDeconstruct1", "wait 0.3",
                    "click ContainerInventory Iron", "wait 0.3", "click ContainerInventory Iron", "wait 0.3", "CloseUi", "wait 0.5",
                    "OpenInventory", "click MultiToolBuild1", "wait 0.3", "click MultiToolDeconstruct1", "wait 0.3", "screen", "CloseUi", "wait 0.5",
                    "LookDirection 2000 0", "OpenConstruction", "wait 0.3", "click Container1", "wait 0.5",
                    "LookDirection 0 3000", "wait 0.3", "Action", "wait 1", "aim Player", "LookDirection 0 1850", "wait 0.3", "Action", "wait 1",
                    "OpenInventory", "screen", "CloseUi", "wait 0.5", "Escape", "click PauseSave", "quit");
                float[] built = BuiltContainerHeights(save);
                output += host.Run("click Play", "click OpenSave", "wait 3", "RotateObject 0 1", "wait 0.3",
                    "LookDirection 0 -400", "wait 0.3", "screen", "Action", "wait 3", "OpenInventory", "screen",
                    "CloseUi", "wait 0.5", "Escape", "click PauseSave", "quit");
                float ground = MoveTests.Positions(output)[0].y;
                Assert.Single(built);
                Assert.InRange(built[0], ground - 1.5f, ground + 1f);
                string[] parts = output.Split("Title: Equipment");
                Assert.Contains("Backpack > InventoryBlock(Clone)/groupImage: [Iron]", parts[1]);
                Assert.DoesNotContain("[Iron]", parts[2]);
                Assert.Contains("HoverText: Deconstruct Container", parts[2]);
                Assert.Contains("Backpack > InventoryBlock(Clone)/groupImage: [Iron]", parts[3]);
                Assert.Empty(BuiltContainerHeights(save));
                // A habitat module aimed at the wall of one on the grid snaps beside it, and their facing walls become corridors (2).
                new TestSave().Machine("Pod", 5.8f, -10.1f).Equipment("MultiToolBuild1").Backpack("Iron", "Iron", "Silicon").Write(host.DataPath);
                output = host.Run("click Play", "click OpenSave", "wait 2", "aim Wall3", "LookDirection 0 -100", "OpenConstruction", "wait 0.3",
                    "click Pod", "wait 0.5", "where snapsIcon", "Action", "wait 1", "Escape", "click PauseSave", "quit");
                Assert.Contains("snapsIcon at", output);
                Assert.Equal(new[] { "564,2.47,484 1,1,2,1", "564,2.47,488 1,1,1,2" },
                    TestSave.Read(host.DataPath, out _).Objects.Where(o => o.gId == "Pod").Select(o => o.pos + " " + o.pnls));
                // Put in the corridor facing east, the player walks at its side, which holds, and breathes there.
                File.WriteAllText(save, Regex.Replace(File.ReadAllText(save), "\"playerPosition\":\"[^\"]*\",\"playerRotation\":\"[^\"]*\"",
                    "\"playerPosition\":\"564,2.6,486\",\"playerRotation\":\"0,0.7071068,0,0.7071068\""));
                output = host.Run("click Play", "click OpenSave", "wait 1", "screen", "Move 0 1", "wait 2", "Move 0 0", "wait 6", "screen", "quit");
                Assert.InRange(MoveTests.Positions(output).Last().x, 564f, 565.5f);
                List<float> corridorOxygen = SurviveTests.Gauge(output, "Oxygen");
                Assert.True(corridorOxygen[1] >= corridorOxygen[0], "the corridor is breathable");
                // Toward the west and the south too: aimed at the west wall of a module north-east of the player, then at the new one's south wall.
                new TestSave().Machine("Pod", 9.8f, 9.9f).Equipment("MultiToolBuild1").Backpack("Iron", "Iron", "Silicon", "Iron", "Iron", "Silicon").Write(host.DataPath);
                host.Run("click Play", "click OpenSave", "wait 2", "aim Wall2", "LookDirection 0 -100", "OpenConstruction", "wait 0.3", "click Pod", "wait 0.5", "Action", "wait 1",
                    "aim Wall4", "LookDirection 0 -100", "OpenConstruction", "wait 0.3", "click Pod", "wait 0.5", "Action", "wait 1", "Escape", "click PauseSave", "quit");
                Assert.Equal(new[] { "568,2.47,504 1,2,1,1", "564,2.47,504 2,1,1,2", "564,2.47,500 1,1,2,1" },
                    TestSave.Read(host.DataPath, out _).Objects.Where(o => o.gId == "Pod").Select(o => o.pos + " " + o.pnls));
                // A door fitted to the south wall of a module north of the player: walking at it, the player opens it, goes in
                // (the far wall stops it), breathes again, and walks back out through it; it closes behind the player.
                new TestSave().Machine("Pod", 0f, 12f).Equipment("MultiToolBuild1").Backpack("Iron").Write(host.DataPath);
                output = host.Run("click Play", "click OpenSave", "wait 2", "aim Wall4", "OpenConstruction", "wait 0.3", "click Door", "wait 0.5", "Action", "wait 1",
                    "Move 0 1", "wait 1.2", "Move 0 0", "wait 5", "screen", "Move 0 1", "wait 0.7", "where DoorLeaf", "wait 1.5", "Move 0 0", "wait 2", "screen",
                    "where Player", "where DoorLeaf", "Move 0 -1", "wait 3", "Move 0 0", "where Player", "quit");
                float[] leafHeights = Regex.Matches(output, @"DoorLeaf at [\d.]+,([\d.]+),").Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
                float[] playerNorths = Regex.Matches(output, @"Player at [\d.]+,[\d.]+,([\d.]+),").Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
                List<float> oxygen = SurviveTests.Gauge(output, "Oxygen");
                Assert.True(leafHeights[0] > leafHeights[1] + 0.5f && leafHeights[1] == 2.47f, "the leaf opens as the player comes, and is closed once the player is in");
                Assert.InRange(playerNorths[0], 505f, 507.6f);
                Assert.True(playerNorths[1] < 504f, "the player walks back out");
                Assert.True(oxygen[0] < 100f && oxygen[1] > oxygen[0], "the oxygen drops outside and rises inside");
            }
            // A container just built in a new creative game, aimed at during its build's fade, takes the hover highlight.
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "type GameMode Creative", "click Create", "click OpenSave", "wait 2", "LookDirection 0 -900",
                    "OpenConstruction", "wait 0.3", "click Container1", "wait 0.5", "Action", "aim Container1(Clone)", "wait 1", "where Container1(Clone)", "quit");
                Assert.Contains("Container1(Clone) at", output);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
