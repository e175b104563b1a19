using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// The wreck's door is an achievement place. Walking in unlocks it: the handler asks Steam (not initialised
    /// here) and GOG (no client: the call throws, the game goes on), each once; walking out and in again asks neither,
    /// as the handler keeps what it unlocked, and no poll of its checks asks again either. In the planet scene, the shroom
    /// river and the lost paradise each ask once as the player walks in.
    /// </summary>
    public class AchievementsTests
    {
        [Fact]
        public void AchievementPlaceUnlocksOnceThroughSteamAndGog()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 5.5", "click #1",
                    "aim LootCrate", "Move 0 1", "wait 2", "Move 0 0", "aim SectorEnter", "Move 0 1", "wait 4.5", "Move 0 0", "click #2", "screen",
                    "aim LootCrate", "Move 0 1", "wait 1", "Move 0 0", "aim WreckDoorZone", "Move 0 1", "wait 1.2", "Move 0 0", "wait 5", "click #3", "quit");
                string[] screens = output.Split(": nothing there)");
                Assert.Equal(4, screens.Length);
                Assert.Contains("WreckSignText: Wreck of the survey ship", screens[2]);
                Assert.Single(Regex.Matches(screens[1], "SteamManager: not initialised"));
                Assert.Single(Regex.Matches(screens[1], "GalaxyInstance.Stats: no GOG Galaxy client"));
                Assert.DoesNotContain("SteamManager", screens[2]);
                Assert.DoesNotContain("GalaxyInstance", screens[2]);
                Assert.DoesNotContain("Exception", output);
                // West of the first landing site, the shroom river and the lost paradise beside it: each asks once as the player walks in.
                new SaveEdit(Path.Combine(host.DataPath, "Standard-1.json")).Player("463,0.1,500").Write();
                string places = host.Run("click Play", "click OpenSave", "wait 1", "click #1", "aim ShroomRiver", "Move 0 1", "wait 1", "Move 0 0", "click #2",
                    "aim LostParadise", "Move 0 1", "wait 2", "Move 0 0", "click #3", "quit");
                string[] walks = places.Split(": nothing there)");
                Assert.Equal(4, walks.Length);
                Assert.All(new[] { walks[1], walks[2] }, walk => Assert.Single(Regex.Matches(walk, "SteamManager: not initialised")));
                Assert.All(new[] { walks[1], walks[2] }, walk => Assert.Single(Regex.Matches(walk, "GalaxyInstance.Stats: no GOG Galaxy client")));
                Assert.DoesNotContain("Exception", places);
            }
        }
    }
}
