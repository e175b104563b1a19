using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// Job 22: the wreck's door is an achievement place. With no Steam or GOG client here the unlock reaches neither
    /// (Steam reports not initialised, the GOG call throws) and the game goes on as it does: no exception comes out of
    /// the unlock or the handler's checks, and the player keeps walking.
    /// </summary>
    public class AchievementsTests
    {
        [Fact]
        public void AchievementPlaceUnlocksWithoutAPlatformClient()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 1",
                    "aim LootCrate", "Move 0 1", "wait 2", "Move 0 0", "aim SectorEnter", "Move 0 1", "wait 4.5", "Move 0 0", "wait 6",
                    "click #1", "screen", "aim LootCrate", "Move 0 1", "wait 1", "Move 0 0", "click #2", "screen", "quit");
                string[] screens = output.Split(": nothing there)");
                Assert.Equal(3, screens.Length);
                Assert.Contains("WreckSignText: Wreck of the survey ship", screens[1]);
                Assert.NotEqual(MoveTests.Positions(screens[1])[0], MoveTests.Positions(screens[2])[0]);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
