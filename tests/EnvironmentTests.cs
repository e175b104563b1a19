using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>Job 26: walking into the sector east of the pod loads its scene (the wreck's sign shows); walking out unloads it.</summary>
    public class SectorTests
    {
        [Fact]
        public void SectorSceneLoadsOnEnteringAndUnloadsOnLeaving()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 1",
                    "aim LootCrate", "Move 0 1", "wait 2", "Move 0 0", "click #0", "screen",
                    "aim SectorEnter", "Move 0 1", "wait 4.5", "Move 0 0", "wait 0.5", "click #1", "screen",
                    "aim LootCrate", "Move 0 1", "wait 3", "Move 0 0", "wait 0.5", "click #2", "screen", "quit");
                string[] screens = output.Split(": nothing there)");
                Assert.Equal(4, screens.Length);
                Assert.DoesNotContain("WreckSignText", screens[1]);
                Assert.Contains("WreckSignText: Wreck of the survey ship", screens[2]);
                Assert.DoesNotContain("WreckSignText", screens[3]);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
