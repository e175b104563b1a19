/*
 * Runs a scripted game through the host: a new standard game, a walk to the loot crate, its text
 * set to Ores and its colour to #3366FF from the crate's buttons, then a save. The save file is
 * read for the crate's colour and text, edited to put the player before a placed beacon, and
 * loaded again, where the crate's label is checked and the beacon named North and saved. Screens
 * are told apart by clicks on names that match nothing.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>The crate's text and colour are changed from its buttons, saved, and the text is back after loading; a beacon is named too.</summary>
    public class ColorTextTests
    {
        [Fact]
        public void CrateTextAndColourAreSetSavedAndLoaded()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 2",
                    "aim LootCrate", "Move 0 1", "wait 5.5", "Move 0 0", "aim TextButton", "wait 0.3", "Action", "wait 0.5", "click #1", "screen",
                    "type TextInputField Ores", "CloseUi", "wait 0.5", "aim ColorButton", "wait 0.3", "Action", "wait 0.5", "click #2", "screen",
                    "type ColorHex #3366FF", "CloseUi", "wait 0.3", "Escape", "wait 0.3", "click PauseSave", "quit");
                // Clicks #1 and #2 match nothing, so each leaves a "(click #n: nothing there)"
                // marker; splitting on its tail gives three chunks, with the text window's screen
                // in [1] and the colour window's in [2].
                string[] screens = output.Split(": nothing there)");
                Assert.Equal(3, screens.Length);
                Assert.Contains("Title: Text", screens[1]);
                Assert.Contains("TextInputField: [...]", screens[1]);
                Assert.Contains("Title: Colour", screens[2]);
                Assert.Contains("Label: Ores", screens[2]);
                string save = File.ReadAllText(Path.Combine(host.DataPath, "Standard-1.json"));
                // The hex #3366FF is saved as its components: 0x33 = 51/255 = 0.2, 0x66 = 102/255
                // = 0.4, 0xFF = 1, with alpha 1, followed by the crate's text.
                Assert.Matches(new Regex("\"gId\":\"Container1\"[^}]*\"color\":\"0.2-0.4-1-1\",\"text\":\"Ores\""), save);
                // A beacon in front of the player is named from its text button, which its pole doesn't hide.
                new SaveEdit(Path.Combine(host.DataPath, "Standard-1.json")).Player("540,1,470").WorldObject(300000001, "Beacon1", "540,0,472").Write();
                string loaded = host.Run("click Play", "click OpenSave", "wait 2", "screen", "aim TextButton", "wait 0.3", "Action", "wait 0.3",
                    "type TextInputField North", "CloseUi", "wait 0.3", "Escape", "wait 0.3", "click PauseSave", "quit");
                // The loaded game's first screen shows the crate's label, so its text came back
                // from the save.
                Assert.Contains("Label: Ores", loaded);
                Assert.Matches(new Regex("\"gId\":\"Beacon1\"[^}]*\"text\":\"North\""), File.ReadAllText(Path.Combine(host.DataPath, "Standard-1.json")));
                Assert.DoesNotContain("Exception", output + loaded);
            }
        }
    }
}
