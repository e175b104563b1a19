using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>Job 1: the intro lists the saves, creates one with a chosen mode, opens it and the session starts.</summary>
    public class StartTests
    {
        [Fact]
        public void NewSaveIsListedOpenedAndTheSessionRuns()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "type GameMode Hardcore", "click Create", "screen",
                    "click OpenSave", "wait 120", "screen", "quit");
                Assert.Contains("SaveName: Hardcore-1", output);
                Assert.Contains("SaveMode: Hardcore", output);
                Assert.Equal(new[] { "Hardcore-1" }, host.SaveFiles());
                // The tutorial's goals show once SessionController.Start has run to its end.
                Assert.Contains("InformationText: Equip: Backpack", output);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
