using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>A rocket crafted and launched at its platform is listed in orbit; the trade rocket sells what its platform holds for tokens and brings back what was bought.</summary>
    public class RocketTradeTests
    {
        [Fact]
        public void RocketGoesToOrbitAndTradeGivesTokens()
        {
            using (HostRun host = new HostRun())
            {
                host.Run("click Play", "click NewGameButton", "type GameMode Creative", "click Create", "click OpenSave", "wait 1", "Escape", "click PauseSave", "quit");
                string save = Path.Combine(host.DataPath, "Creative-1.json");
                // On open ground, with 6 tokens: a launch platform, and beside the player a trade platform whose rocket is home
                // and that holds three iron to sell. The player crafts an oxygen rocket on the launch pad and sends it.
                new SaveEdit(save).Player("1500,1,1483").WorldUnit("terraTokens", 6)
                    .WorldObject(300000001, "LaunchPlatform", "1500,0,1486")
                    .WorldObject(300000003, "TradePlatform1", "1503,0,1481", 300000003).Inventory(300000003, 10, new[] { 300000004, 300000005, 300000006 })
                    .WorldObject(300000004, "Iron").WorldObject(300000005, "Iron").WorldObject(300000006, "Iron").Write();
                // The cheapest good is a tree seed, at 6 tokens; the trade rocket goes with one ordered and is back 100 s later.
                // The oxygen rocket is given 3 s to rise off the pad before the player aims past it at the platform's screen.
                string output = host.Run("click Play", "click OpenSave", "wait 1", "aim Screen", "wait 0.3", "Action", "wait 0.3",
                    "click TradeGoods Minus", "click TradeGoods Plus", "screen", "click TradeLaunch", "wait 0.3", "aim LaunchButton", "Move 0 1", "wait 0.4", "Move 0 0",
                    "aim LaunchPlatform(Clone)", "wait 0.3", "Action", "wait 0.5", "click RocketOxygen1", "wait 4", "CloseUi", "wait 0.5",
                    "aim LaunchButton", "wait 0.3", "Action", "wait 3", "aim LaunchPlatform(Clone) Screen", "Move 0 1", "wait 0.3", "Move 0 0",
                    "aim LaunchPlatform(Clone) Screen", "wait 0.3", "Action", "wait 0.3", "screen", "CloseUi", "wait 105", "Escape", "click PauseSave", "quit");
                Assert.Contains("RocketOnSite > UiGroupLine(Clone)/imageContainer: [SeedTree1]", output);
                Assert.Contains("CostTokens: 6", output);
                Assert.Contains("Title: Rockets in orbit", output);
                Assert.Contains("GenerationRockets > UiGroupLine(Clone)/imageContainer: [RocketOxygen1]", output);
                Assert.Contains("labelText: Oxygen +1000%", output);
                Assert.DoesNotContain("Exception", output);
                // 6 tokens, plus 3 for the iron sold, less 6 for the seed bought.
                string saved = File.ReadAllText(save);
                Assert.Contains("\"terraTokens\":3", saved);
                Assert.DoesNotContain("\"pos\":\"1500,0.5,1486\"", saved);
                string platformIds = Regex.Match(saved, "\\{\"id\":300000003,\"woIds\":\"([^\"]*)\"").Groups[1].Value;
                Assert.Matches("\\{\"id\":" + platformIds + ",\"gId\":\"SeedTree1\"", saved);
            }
        }
    }
}
