using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// A new game with random ores has no herbs or larvae while barren. Past the herbs stage, with the save's
    /// seed set, two sessions find the landing site's ores and the vein the map shows swapped the same way; a loose
    /// bottle picked up stays picked up; herbs and larvae appear around the player; the supply crate, given three more
    /// slots and a chance at each rare ore by the random ores, holds two to seven items of the moss stage's loot. Below
    /// the insects stage, larvae still come around the player who walked into the larvae meadow and out; past it, the
    /// meadow's own larvae come around the player in it.
    /// </summary>
    public class WorldGenerationTests
    {
        private static readonly string[] mossLoot =
        {
            "Alloy", "Aluminium", "Backpack2", "BlueprintT1", "GoldenSeed", "Iridium", "Iron", "Larvae1", "Osmium", "PulsarQuartz",
            "SeedPlant1", "SeedTree1", "SeedVegetable1", "Silicon", "Titanium", "TokenCard", "Uranium", "Vegetable1", "WaterBottle1", "Zeolite"
        };

        private static readonly string[] ores = { "IronRock1", "Iron(Clone)", "Cobalt(Clone)", "Titanium(Clone)", "Silicon(Clone)", "Magnesium(Clone)", "Aluminium(Clone)" };

        [Fact]
        public void OresFollowTheSeedAndLifeAndLootTheStage()
        {
            using (HostRun host = new HostRun())
            {
                host.Run("click Play", "click NewGameButton", "click ShowGameSettings", "click GameSettings Random ores", "click ValidateSettings", "click Create", "quit");
                string save = Path.Combine(host.DataPath, "Custom-1.json");
                new SaveEdit(save).Setting("worldSeed", "123456789").Player("555.2,2.47,491.1").WorldObject(300000001, "MapChip").WorldObject(300000002, "RocketMap1")
                    .Fill(2, 300000001).Write();
                string[] look = new[] { "click Play", "click OpenSave", "wait 1", "ShowMap", "wait 0.3", "screen", "ShowMap" }.Concat(ores.Select(o => "where " + o)).ToArray();
                string barren = host.Run(look.Concat(new[] { "Move 0 1", "wait 2", "Move 0 0", "wait 3.5", "where Herb(Clone)", "where Larvae1(Clone)", "quit" }).ToArray());
                Assert.Contains("(where Herb(Clone): nothing there)", barren);
                Assert.Contains("(where Larvae1(Clone): nothing there)", barren);
                new SaveEdit(save).WorldUnit("unitHeatLevel", 4000000f).Write();
                string herbs = host.Run(look.Concat(new[] { "aim LooseWaterBottle", "wait 0.2", "Action", "wait 0.5", "Escape", "click PauseSave", "quit" }).ToArray());
                // Then the player starts a few steps from the supply crate (saved, it is now a Container1 of the save), so that a
                // larva hardly ever comes in the way.
                new SaveEdit(save).Player("566.2,2.47,514.6").Write();
                herbs += host.Run("click Play", "click OpenSave", "wait 1", "aim Container1(Clone)", "Move 0 1", "wait 1.3", "Move 0 0", "wait 2.5", "where Herb(Clone)",
                    "aim Container1(Clone)", "wait 0.3", "Action", "wait 0.5", "click #1", "screen", "wait 10", "where Larvae1(Clone)", "quit");
                // With random ores the saved supply crates have three more slots.
                Assert.Contains("\"size\":13", File.ReadAllText(save));
                // Below the insects stage, the player walks into the meadow around the lake and out again before the first larva comes.
                new SaveEdit(save).Player("618.2,0.1,460").Write();
                string[] intoMeadow = { "click Play", "click OpenSave", "wait 1", "where LooseWaterBottle", "aim LarvaeMeadow", "Move 0 1", "wait 1.5" };
                string leftMeadow = host.Run(intoMeadow.Concat(new[] { "Move 0 -1", "wait 1.5", "Move 0 0", "wait 5", "where Larvae1(Clone)", "quit" }).ToArray());
                // Past it, the meadow's own larvae join the pool while the player stays in: five larvae a session, each of either kind by chance.
                new SaveEdit(save).WorldUnit("unitHeatLevel", 12000000f).Write();
                string[] inMeadow = intoMeadow.Concat(new[] { "Move 0 0", "wait 25", "where Larvae2(Clone)", "quit" }).ToArray();
                string reopened = host.Run(inMeadow) + host.Run(inMeadow);
                Assert.Equal(Placements(barren), Placements(herbs));
                Assert.Contains("(where IronRock1: nothing there)", barren);
                Assert.Contains("MapMarker: [", barren);
                Assert.DoesNotContain("MapMarker: [Iron]", barren);
                Assert.Contains("(where LooseWaterBottle: nothing there)", reopened);
                // Herbs are placed on a ring of 20 to 24 m around where the player was when they were last placed.
                Assert.InRange(Distance(herbs, "Herb(Clone)"), 0f, 30f);
                Assert.InRange(Distance(herbs, "Larvae1(Clone)"), 0f, 40f);
                Assert.InRange(Distance(leftMeadow, "Larvae1(Clone)"), 0f, 40f);
                Assert.InRange(Distance(reopened, "Larvae2(Clone)"), 0f, 40f);
                string[] loot = Regex.Matches(herbs.Split("(click #1: nothing there)").Last(), @"ContainerInventory > InventoryBlock\(Clone\)/groupImage: \[(\w+)\]").Select(m => m.Groups[1].Value).ToArray();
                Assert.InRange(loot.Length, 2, 7);
                Assert.All(loot, item => Assert.Contains(item, mossLoot));
                Assert.DoesNotContain("Exception", barren + herbs + leftMeadow + reopened);
            }
        }

        /// <summary>The ores found and the map's markers, without their distance from the player.</summary>
        private static string[] Placements(string _output)
        {
            return _output.Split('\n').Where(l => l.StartsWith("MapView > MapMarker") || ores.Any(o => l.StartsWith(o + " at") || l.StartsWith("(where " + o + ":")))
                .Select(l => l.Split(", ")[0].Trim()).ToArray();
        }

        private static float Distance(string _output, string _name)
        {
            Match where = Regex.Match(_output, Regex.Escape(_name) + @" at [^ ]+, ([\d.]+) m from the player");
            return where.Success ? float.Parse(where.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) : -1f;
        }
    }
}
