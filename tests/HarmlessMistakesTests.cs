using System.IO;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// The harmless mistakes that the windows check for give the code's answer and change nothing: the map key without
    /// the map chip opens nothing, an empty DNA manipulator analysed finds no match, a lone teleporter has nowhere to
    /// go, and a crate's text emptied shows the placeholder.
    /// </summary>
    public class HarmlessMistakesTests
    {
        [Fact]
        public void WindowsAnswerHarmlessMistakes()
        {
            using (HostRun host = new HostRun())
            {
                host.Run("click Play", "click NewGameButton", "type GameMode Creative", "click Create", "click OpenSave", "wait 1", "Escape", "click PauseSave", "quit");
                string save = Path.Combine(host.DataPath, "Creative-1.json");
                new SaveEdit(save).Player("1500,1,1483").WorldObject(300000001, "DNAManipulator", "1500,0,1486", 300000001).Inventory(300000001, 4, new int[0])
                    .WorldObject(300000002, "Teleporter1", "1503,0,1483").WorldObject(300000003, "Container1", "1498,0,1486", 300000003, "Ores")
                    .Inventory(300000003, 10, new int[0]).Write();
                string output = host.Run("click Play", "click OpenSave", "wait 1", "ShowMap", "wait 0.3", "click #1", "screen",
                    "aim DNAManipulator(Clone)", "wait 0.3", "Action", "wait 0.3", "click GeneticsAnalyze", "wait 1.5", "click #2", "screen", "CloseUi", "wait 0.3",
                    "aim Teleporter1(Clone)", "wait 0.3", "Action", "wait 0.3", "click #3", "screen", "CloseUi", "wait 0.3",
                    "aim TextButton", "wait 0.3", "Action", "wait 0.3", "type TextInputField", "CloseUi", "wait 0.3", "click #4", "screen",
                    "Escape", "click PauseSave", "quit");
                string[] screens = output.Split(": nothing there)");
                Assert.Equal(5, screens.Length);
                Assert.DoesNotContain("Title: ", screens[1]);
                Assert.Contains("NoMatchText: No match", screens[2]);
                Assert.Contains("NoTeleporterText: Teleporter", screens[3]);
                Assert.Matches("Position: 1500:-?0:1483", screens[3]);
                Assert.Contains("Label: Ores", screens[3]);
                Assert.DoesNotContain("Label: Ores", screens[4]);
                string saved = File.ReadAllText(save);
                Assert.Contains("\"gId\":\"DNAManipulator\",\"liId\":300000001,\"liGrps\":\"\"", saved);
                Assert.Matches("\"gId\":\"Container1\",\"liId\":300000003,[^}]*\"text\":\"\\.\\.\\.\"", saved);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
