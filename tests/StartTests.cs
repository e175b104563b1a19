using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// The intro lists the saves, creates one from a chosen mode with settings of its own, opens it at the chosen
    /// start location and the session starts; back in the intro, a save's delete asks to confirm. F1 and the newsletter
    /// form answer in the intro.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void NewSaveIsListedOpenedAndTheSessionRuns()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("PressF1", "type NewsletterEmail a+b@c.d", "click NewsletterSubmit", "screen", "click Play", "click NewGameButton", "type GameMode Hardcore", "click ShowGameSettings",
                    "type GameSettings Start location Grand rift", "type GameSettings Gauge drain 1.9", "click ValidateSettings", "click Create", "screen",
                    "click OpenSave", "wait 120", "screen", "Escape", "click PauseQuit", "wait 1", "click Play", "click DeleteSave", "screen", "quit");
                Assert.Contains("SaveName: Custom-1", output);
                Assert.Contains("SaveMode: Custom", output);
                Assert.Equal(new[] { "Custom-1" }, host.SaveFiles());
                string save = File.ReadAllText(Path.Combine(host.DataPath, "Custom-1.json"));
                Assert.Contains("\"modifierGaugeDrain\":1.89", save);
                Assert.Contains("\"dyingConsequencesLabel\":\"DeleteSaveFile\"", save);
                Assert.Contains("\"startLocationLabel\":\"GrandRift\"", save);
                Vector3 spawn = MoveTests.Positions(output)[0];
                Assert.Contains(GameConfig.positionsForEscapePodRift, p => Vector3.Distance(p.position, spawn) < 5f);
                // The tutorial's goals show once SessionController.Start has run to its end.
                Assert.Contains("InformationText: Equip: Backpack", output);
                Assert.Contains("Label: ConfirmDeleteSave", output);
                // The intro's keys and newsletter: F1 opens the save folder; the e-mail goes escaped to the web stand-in.
                Assert.Contains("Application.OpenURL: " + host.DataPath, output);
                Assert.Contains("subscribe?mail=a%2Bb%40c.d&", output);
                Assert.Contains("NewsletterThanks: Thank you for subscribing!", output);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
