using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// The feedback popup slides in; the form opens from its key and pauses the game; it is filled and sent (to
    /// a file here), then the pause menu shows; a second one, opened from the popup, is sent to its own file.
    /// </summary>
    public class FeedbackTests
    {
        [Fact]
        public void FeedbackIsSentAndThePauseMenuReturns()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 2", "where FeedbackPopup",
                    "wait 5", "where FeedbackPopup", "screen", "ShowFeedback", "wait 0.5", "click #1", "screen",
                    "type FeedbackTitle Rover stuck", "type FeedbackDescription The rover is stuck near the pod.", "wait 5", "click FeedbackSend",
                    "wait 0.5", "click #2", "screen", "click PauseResume", "screen",
                    "wait 0.5", "click FeedbackPopupButton", "wait 0.5", "type FeedbackTitle Second", "click FeedbackSend", "wait 0.5", "quit");
                string[] screens = output.Split(": nothing there)");
                Assert.Equal(3, screens.Length);
                Assert.Contains("Title: Send us your feedback", screens[1]);
                Assert.Contains("FeedbackTitle: []", screens[1]);
                Assert.Contains("Title: Pause", screens[2]);
                Assert.DoesNotContain("FeedbackTitle", screens[2]);
                // The popup slides in after 5 s; the form holds the game's time until the pause menu is left.
                Assert.Contains("FeedbackPopup at 0,-300,0", output);
                Assert.Contains("FeedbackPopup at 0,-100,0", output);
                List<float> thirst = SurviveTests.Gauge(output, "Thirst");
                Assert.InRange(thirst[0] - thirst[1], -0.01f, 0.15f);
                string[] files = Directory.GetFiles(Path.Combine(host.DataPath, "Feedback")).OrderBy(f => f).ToArray();
                Assert.Equal(2, files.Length);
                Assert.Contains("Title: Second", File.ReadAllText(files[1]));
                string feedback = File.ReadAllText(files[0]);
                Assert.Contains("Title: Rover stuck", feedback);
                Assert.Contains("The rover is stuck near the pod.", feedback);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
