using System.Linq;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>Job 21: the language chosen in the intro's options is kept, applied in the game, and switched back from the pause menu's options.</summary>
    public class OptionsTests
    {
        [Fact]
        public void LanguageIsKeptAppliedAndSwitchedFromThePauseMenu()
        {
            using (HostRun host = new HostRun())
            {
                string first = host.Run("click OptionsButton", "type Language Français", "click BackFromOptions", "screen", "quit");
                Assert.Contains("Label: Jouer", first);
                string output = host.Run("screen", "click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 3",
                    "Escape", "wait 0.5", "screen", "click PauseOptions", "wait 0.5", "screen", "type Language English", "click OptionsApply",
                    "wait 0.5", "screen", "quit");
                string[] screens = output.Split("Label: Jouer");
                Assert.Equal(2, screens.Length);
                Assert.Contains("InformationText: Équiper: Sac à dos", output);
                Assert.Contains("Label: Sauvegarder", output);
                Assert.Contains("Language: [Français]", output);
                Assert.Contains("Label: Save", output.Substring(output.IndexOf("Language: [Français]")));
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
