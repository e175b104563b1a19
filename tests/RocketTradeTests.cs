using System.IO;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>Job 15: a rocket launched from its platform is listed in orbit; the trade rocket sells what its platform holds for tokens.</summary>
    public class RocketTradeTests
    {
        [Fact]
        public void RocketGoesToOrbitAndTradeGivesTokens()
        {
            using (HostRun host = new HostRun())
            {
                host.Run("click Play", "click NewGameButton", "type GameMode Creative", "click Create", "click OpenSave", "wait 1", "Escape", "click PauseSave", "quit");
                string save = Path.Combine(host.DataPath, "Creative-1.json");
                // On open ground: a launch platform with a rocket on its pad, and a trade platform whose rocket is about to
                // come back (growth 97 of 100) and holds three iron to sell.
                new SaveEdit(save).Player("1500,1,1483")
                    .WorldObject(300000001, "LaunchPlatform", "1500,0,1486").WorldObject(300000002, "RocketOxygen1", "1500,0.5,1486")
                    .WorldObject(300000003, "TradePlatform1", "1490,0,1478", 300000003, "", 97).Inventory(300000003, 10, new[] { 300000004, 300000005, 300000006 })
                    .WorldObject(300000004, "Iron").WorldObject(300000005, "Iron").WorldObject(300000006, "Iron").Write();
                string output = host.Run("click Play", "click OpenSave", "wait 1", "aim LaunchButton", "Move 0 1", "wait 0.4", "Move 0 0",
                    "aim LaunchButton", "wait 0.3", "Action", "wait 0.5", "aim Screen", "Move 0 1", "wait 0.3", "Move 0 0", "aim Screen", "wait 0.3",
                    "Action", "wait 0.3", "screen", "CloseUi", "wait 2", "Escape", "click PauseSave", "quit");
                Assert.Contains("Title: Rockets in orbit", output);
                Assert.Contains("GenerationRockets > UiGroupLine(Clone)/imageContainer: [RocketOxygen1]", output);
                Assert.Contains("labelText: Oxygen +1000%", output);
                Assert.Contains("Tokens gained : 3", output);
                string saved = File.ReadAllText(save);
                Assert.Contains("\"terraTokens\":3", saved);
                Assert.Contains("{\"id\":300000003,\"woIds\":\"\"", saved);
            }
        }
    }
}
