using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// The old log north of the pod is read in the reader and filed among the messages; meanwhile the welcome
    /// story event fires on the barren planet, its message arrives and a popup tells so, then goes. With an antenna put
    /// behind the player in the save, the antenna's messages window shows the space and world messages, and the next
    /// save has both read. Then at the wreck, an iron put in its crate fills it: the debris beside the door moves, the
    /// lamp shows and the wreck's story message arrives; loaded again, the debris stands at its end.
    /// </summary>
    public class MessagesTests
    {
        [Fact]
        public void MessagesAreReadInTheReaderAndAtTheAntenna()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 1",
                    "aim OldLogNote", "Move 0 1", "wait 5.5", "Move 0 0", "aim OldLogNote", "wait 0.3", "Action", "wait 5", "click #1", "screen",
                    "CloseUi", "wait 6", "click #2", "screen", "Escape", "wait 0.3", "click PauseSave", "quit");
                string path = Path.Combine(host.DataPath, "Standard-1.json");
                string[] parts = File.ReadAllText(path).Split('@');
                Assert.Contains("{\"stringId\":\"Message_OldLog\",\"isRead\":false}", parts[5]);
                Assert.Contains("{\"stringId\":\"Message_Welcome\",\"isRead\":false}", parts[5]);
                Assert.Contains("{\"stringId\":\"Welcome\"}", parts[6]);
                string[] at = Regex.Match(parts[1], "\"playerPosition\":\"([^\"]*)\"").Groups[1].Value.Split(',');
                float z = float.Parse(at[2], CultureInfo.InvariantCulture) - 3f;
                parts[1] = Regex.Replace(parts[1], "\"playerRotation\":\"[^\"]*\"", "\"playerRotation\":\"0,1,0,0\"");
                parts[2] = parts[2].TrimEnd('\n') + "|\n{\"id\":209000001,\"gId\":\"Antenna1\",\"liId\":0,\"liGrps\":\"\",\"pos\":\"" + at[0] + "," + at[1] + ","
                    + z.ToString(CultureInfo.InvariantCulture) + "\",\"rot\":\"0,0,0,1\",\"wear\":0,\"pnls\":\"\",\"color\":\"\",\"text\":\"\",\"grwth\":0}\n";
                File.WriteAllText(path, string.Join("@", parts));

                output += host.Run("click Play", "click OpenSave", "wait 2", "Action", "wait 0.5", "click #3", "screen",
                    "click MessagesWorld", "wait 0.3", "click #4", "screen",
                    "CloseUi", "wait 0.3", "Escape", "wait 0.3", "click PauseSave", "quit");
                string[] screens = output.Split(": nothing there)");
                Assert.Equal(5, screens.Length);
                Assert.Contains("Title: Read", screens[1]);
                Assert.Contains("ReaderText: Log of the survey team, day 212.", screens[1]);
                Assert.Contains("ReaderFrom: Unknown", screens[1]);
                Assert.Contains("textPlaceholder: New message received", screens[1]);
                Assert.DoesNotContain("Title: Read", screens[2]);
                Assert.DoesNotContain("New message received", screens[2]);
                Assert.Contains("Title: Messages", screens[3]);
                Assert.Contains("title: From | Orbital station", screens[3]);
                Assert.DoesNotContain("From | Unknown", screens[3]);
                // Opened on the space messages, the first of them shows, though the world's old log came first.
                Assert.Contains("MessageText: Welcome to the surface.", screens[3]);
                Assert.Contains("title: From | Unknown", screens[4]);
                Assert.Contains("MessageText: Log of the survey team, day 212.", screens[4]);
                string[] saved = File.ReadAllText(path).Split('@');
                Assert.Contains("{\"stringId\":\"Message_Welcome\",\"isRead\":true}", saved[5]);
                Assert.Contains("{\"stringId\":\"Message_OldLog\",\"isRead\":true}", saved[5]);
                Assert.DoesNotContain("Exception", output);

                new SaveEdit(path).Player("578.2,2.67,494.1").WorldObject(300000001, "Iron").Fill(1, 300000001).Write();
                string wreck = host.Run("click Play", "click OpenSave", "wait 1.5", "where WreckDebris", "where WreckLamp", "screen", "aim WreckCrate", "wait 0.3",
                    "Action", "wait 0.5", "click PlayerInventory Iron", "wait 0.3", "CloseUi", "wait 0.3", "click #1", "screen", "wait 6", "click #2",
                    "where WreckDebris", "where WreckLamp", "Escape", "wait 0.3", "click PauseSave", "quit");
                string[] steps = wreck.Split("(click #");
                Assert.Equal(3, steps.Length);
                Assert.Contains("WreckDebris at 581.7,2.47,495.3,", steps[0]);
                Assert.Contains("(where WreckLamp: nothing there)", steps[0]);
                Assert.DoesNotContain("New message received", steps[0]);
                Assert.Contains("textPlaceholder: New message received", steps[1]);
                Assert.Matches(@"WreckDebris at 581\.[67]\d*,2\.[45]\d*,497[.,]", steps[2]);
                Assert.Contains("WreckLamp at 578.2,5.47,494.1", steps[2]);
                saved = File.ReadAllText(path).Split('@');
                Assert.Contains("{\"stringId\":\"Message_WreckPower\",\"isRead\":false}", saved[5]);
                Assert.Contains("{\"stringId\":\"WreckPower\"}", saved[6]);
                Assert.Contains("WreckDebris at 581.7,2.47,497.1,", host.Run("click Play", "click OpenSave", "wait 1.5", "where WreckDebris", "quit"));
                Assert.DoesNotContain("Exception", wreck);
            }
        }
    }
}
