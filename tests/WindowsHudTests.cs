using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>Job 27: windows open and close, the pause menu opens and resumes, the HUD shows the mode and a notice that goes.</summary>
    public class WindowsHudTests
    {
        [Fact]
        public void WindowsOpenAndCloseAndTheHudInforms()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 3",
                    "OpenInventory", "wait 0.5", "click #1", "screen", "Escape", "wait 0.5", "click #2", "screen",
                    "Escape", "wait 0.5", "click #3", "screen", "click PauseResume", "wait 0.5", "click #4", "screen",
                    "DevSecretKey 1", "TogglePlayMode", "DevSecretKey 0", "click #5", "screen", "wait 1.5", "click #6", "screen", "quit");
                string[] screens = output.Split(": nothing there)");
                Assert.Equal(7, screens.Length);
                Assert.Contains("Title: Equipment", screens[1]);
                Assert.DoesNotContain("Title: Equipment", screens[2]);
                Assert.Contains("Title: Pause", screens[3]);
                Assert.Contains("Label: PauseOptions", screens[3]);
                Assert.DoesNotContain("Title: Pause", screens[4]);
                Assert.Contains("Version: Early Access - v1.0.0", screens[4]);
                Assert.DoesNotContain("Creative Mode", screens[4]);
                Assert.Contains("InformationText: Creative mode ON", screens[5]);
                Assert.Contains("- Creative Mode", screens[6]);
                Assert.DoesNotContain("Creative mode ON", screens[6]);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
