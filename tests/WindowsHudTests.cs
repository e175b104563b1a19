using System.Collections.Generic;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// One window at a time (the feedback form takes the equipment's place, but not on the very next frame,
    /// even after a pause), Escape and CloseUi close them, the HUD's gauges and values hide behind a window, the pause
    /// menu stops the game's time and resumes it, the HUD shows the version, the mode and a notice that goes.
    /// </summary>
    public class WindowsHudTests
    {
        [Fact]
        public void WindowsOpenAndCloseAndTheHudInforms()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 3",
                    "OpenInventory", "wait 0.5", "click #1", "screen", "ShowFeedback", "wait 0.5", "click #2", "screen", "Escape", "wait 0.5", "click #3", "screen",
                    "OpenInventory", "wait 0.5", "CloseUi", "wait 0.5", "screen", "Escape", "wait 0.5", "click #4", "screen", "wait 5", "click #5", "screen",
                    "click PauseResume", "screen", "wait 5", "click #6", "screen",
                    "OpenInventory", "ShowFeedback", "wait 0.5", "click #7", "screen", "CloseUi", "wait 0.5",
                    "DevSecretKey 1", "TogglePlayMode", "DevSecretKey 0", "click #8", "screen", "wait 1.5", "click #9", "screen", "quit");
                string[] screens = output.Split(": nothing there)");
                Assert.Equal(10, screens.Length);
                Assert.Contains("Title: Equipment", screens[1]);
                Assert.Contains("Title: Send us your feedback", screens[2]);
                Assert.DoesNotContain("Title: Equipment", screens[2]);
                Assert.DoesNotContain("Title: ", screens[3]);
                Assert.Contains("Title: Pause", screens[4]);
                Assert.DoesNotContain("Title: Equipment", screens[4]);
                Assert.Contains("Label: PauseOptions", screens[5]);
                // The gauges and world values hide while a window is open; the pause holds the game's time until resumed.
                Assert.Contains("HudTerraformation", screens[3]);
                Assert.DoesNotContain("HudTerraformation", screens[4]);
                Assert.DoesNotContain("Thirst/gaugeSlider", screens[4]);
                List<float> thirst = SurviveTests.Gauge(output, "Thirst");
                Assert.InRange(thirst[1] - thirst[2], -0.01f, 0.15f);
                Assert.True(thirst[3] < thirst[2], "thirst drains again once resumed");
                Assert.DoesNotContain("Title: Pause", screens[6]);
                Assert.Contains("Version: Early Access - v1.0.0", screens[6]);
                Assert.DoesNotContain("Creative Mode", screens[6]);
                // After the pause, a second window asked for on the next frame is still refused.
                Assert.Contains("Title: Equipment", screens[7]);
                Assert.DoesNotContain("Title: Send us your feedback", screens[7]);
                Assert.Contains("InformationText: Creative mode ON", screens[8]);
                Assert.Contains("- Creative Mode", screens[9]);
                Assert.DoesNotContain("Creative mode ON", screens[9]);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
