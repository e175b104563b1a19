using System.IO;
using System.Linq;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// Job 23: the feedback form opens from its key and pauses the game; it is filled and sent (to a file here), then the
    /// pause menu shows; a second one is sent the same way, to its own file.
    /// </summary>
    public class FeedbackTests
    {
        [Fact]
        public void FeedbackIsSentAndThePauseMenuReturns()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 2",
                    "ShowFeedback", "wait 0.5", "click #1", "screen",
                    "type FeedbackTitle Rover stuck", "type FeedbackDescription The rover is stuck near the pod.", "wait 5", "click FeedbackSend",
                    "wait 0.5", "click #2", "screen",
                    "click PauseResume", "wait 0.5", "ShowFeedback", "wait 0.5", "type FeedbackTitle Second", "click FeedbackSend", "wait 0.5", "quit");
                string[] screens = output.Split(": nothing there)");
                Assert.Equal(3, screens.Length);
                Assert.Contains("Title: Send us your feedback", screens[1]);
                Assert.Contains("FeedbackTitle: []", screens[1]);
                Assert.Contains("Title: Pause", screens[2]);
                Assert.DoesNotContain("FeedbackTitle", screens[2]);
                Assert.Single(TestSave.Lines(output, "Thirst/gaugeSlider").Distinct());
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
