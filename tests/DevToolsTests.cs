using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// Job 28: the development keys the game answers (held DevSecretKey): the HUD and the multitool hidden, the HUD
    /// shown again, the balancing window with the stages. LiveDevTools and EditorScriptsShortcuts are empty and the
    /// Trailer* tools answer only in a trailer build.
    /// </summary>
    public class DevToolsTests
    {
        [Fact]
        public void DevKeysHideTheHudAndOpenTheBalancing()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 1",
                    "ToggleUi", "wait 0.3", "click #1", "where MultiToolMine", "screen",
                    "DevSecretKey 1", "ToggleUi", "ToggleHand", "DevSecretKey 0", "wait 0.3", "click #2", "where MultiToolMine", "screen",
                    "DevSecretKey 1", "ToggleUi", "ToggleBalancing", "DevSecretKey 0", "wait 0.5", "click #3", "screen", "quit");
                string[] screens = output.Split("(click #");
                Assert.Equal(4, screens.Length);
                Assert.Contains("Position: ", screens[1]);
                Assert.Contains("MultiToolMine at ", screens[1]);
                Assert.Contains("(where MultiToolMine: nothing there)", screens[2]);
                Assert.DoesNotContain("Position: ", screens[2]);
                Assert.DoesNotContain("Version: ", screens[2]);
                Assert.Contains("Position: ", screens[3]);
                Assert.Contains("Label: BalancingClose", screens[3]);
                Assert.Contains("StagesInfos: Barren : 0 Ti | BlueSky : 10.00 kTi", screens[3]);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
