using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// Job 17: a save (made for the try: an antenna before the player, the welcome story event triggered and its
    /// message received unread) loads; the antenna's messages window lists the message and shows it, which marks it
    /// read in the next save, with the story event kept.
    /// </summary>
    public class MessagesTests
    {
        [Fact]
        public void ReceivedMessageIsListedReadAndSaved()
        {
            using (HostRun host = new HostRun())
            {
                host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 1", "Escape", "wait 0.3", "click PauseSave", "quit");
                string path = Path.Combine(host.DataPath, "Standard-1.json");
                string[] parts = File.ReadAllText(path).Split('@');
                string[] at = Regex.Match(parts[1], "\"playerPosition\":\"([^\"]*)\"").Groups[1].Value.Split(',');
                float z = float.Parse(at[2], CultureInfo.InvariantCulture) + 3f;
                parts[1] = Regex.Replace(parts[1], "\"playerRotation\":\"[^\"]*\"", "\"playerRotation\":\"0,0,0,1\"");
                parts[2] = parts[2].TrimEnd('\n') + "|\n{\"id\":209000001,\"gId\":\"Antenna1\",\"liId\":0,\"liGrps\":\"\",\"pos\":\"" + at[0] + "," + at[1] + ","
                    + z.ToString(CultureInfo.InvariantCulture) + "\",\"rot\":\"0,0,0,1\",\"wear\":0,\"pnls\":\"\",\"color\":\"\",\"text\":\"\",\"grwth\":0}\n";
                parts[5] = "\n{\"stringId\":\"Message_Welcome\",\"isRead\":false}\n";
                parts[6] = "\n{\"stringId\":\"Welcome\"}\n";
                File.WriteAllText(path, string.Join("@", parts));

                string output = host.Run("click Play", "click OpenSave", "wait 2", "Action", "wait 0.5", "screen",
                    "CloseUi", "wait 0.3", "Escape", "wait 0.3", "click PauseSave", "quit");
                Assert.Contains("Title: Messages", output);
                Assert.Contains("title: From | Orbital station", output);
                Assert.Contains("MessageText: Welcome to the surface.", output);
                Assert.Contains("MessageDate: Sent in 2461", output);
                string[] saved = File.ReadAllText(path).Split('@');
                Assert.Contains("{\"stringId\":\"Message_Welcome\",\"isRead\":true}", saved[5]);
                Assert.Contains("{\"stringId\":\"Welcome\"}", saved[6]);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
