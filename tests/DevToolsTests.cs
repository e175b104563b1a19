using System.IO;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// The development keys the game answers (held DevSecretKey): the HUD and the multitool hidden, the HUD
    /// shown again, the balancing window with the stages, creative mode on and off; the intro's scene menu. LiveDevTools
    /// and EditorScriptsShortcuts are empty and the Trailer* tools answer only in a trailer build.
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
                    "DevSecretKey 1", "ToggleUi", "ToggleBalancing", "DevSecretKey 0", "wait 0.5", "click #3", "screen", "CloseUi",
                    "DevSecretKey 1", "TogglePlayMode", "TogglePlayMode", "DevSecretKey 0", "wait 0.5", "click #4", "screen", "wait 10", "click #5", "screen",
                    "Escape", "click PauseSave", "click PauseQuit", "wait 1", "SecretDevKey", "click #6", "screen",
                    "click Assets/Scenes/GameMainScene.unity", "click #7", "screen", "wait 3", "click #8", "screen", "quit");
                string[] screens = output.Split("(click #");
                Assert.Equal(9, screens.Length);
                Assert.Contains("Position: ", screens[1]);
                Assert.Contains("MultiToolMine at ", screens[1]);
                Assert.Contains("(where MultiToolMine: nothing there)", screens[2]);
                Assert.DoesNotContain("Position: ", screens[2]);
                Assert.DoesNotContain("Version: ", screens[2]);
                Assert.Contains("Position: ", screens[3]);
                Assert.Contains("Label: BalancingClose", screens[3]);
                Assert.Contains("StagesInfos: Barren : 0 Ti | BlueSky : 10.00 kTi", screens[3]);
                // Creative mode on then off: the gauges drain again, and the save keeps the game's drain.
                Assert.True(SurviveTests.Gauge(screens[5], "Thirst")[0] < SurviveTests.Gauge(screens[4], "Thirst")[0], "thirst drains again");
                Assert.Contains("\"modifierGaugeDrain\":1.0", File.ReadAllText(Path.Combine(host.DataPath, "Standard-1.json")));
                // The intro's scene menu lists the scenes but the sectors, and loads the one clicked behind its loading canvas.
                Assert.Contains("Label: Assets/Scenes/GameMainScene.unity", screens[6]);
                Assert.DoesNotContain("Sector", screens[6]);
                Assert.Contains("SceneLoadingText: Loading scene...", screens[7]);
                Assert.DoesNotContain("Label: Assets/Scenes/", screens[7]);
                Assert.Contains("Position: ", screens[8]);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
