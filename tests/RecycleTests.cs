using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// Recycling: a built recycler turns the item put in it back into its recipe's ingredients, dropped beside it;
    /// its window closes once its one slot is full.
    /// </summary>
    public class RecycleTests
    {
        [Fact]
        public void RecyclerDropsTheIngredientsOfItsItem()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "type GameMode Creative", "click Create", "click OpenSave", "wait 3",
                    "aim CraftStation", "wait 0.3", "Action", "wait 0.5", "click Backpack1", "wait 0.5", "CloseUi", "wait 0.5",
                    "aim LootCrate", "Move 0 1", "wait 1", "Move 0 0", "OpenConstruction", "wait 0.3", "click Recycler1", "wait 0.5",
                    "LookDirection 0 -400", "wait 0.3", "Action", "wait 1",
                    "aim Recycler1(Clone)", "Move 0 1", "wait 0.6", "Move 0 0", "aim Recycler1(Clone)", "wait 0.3", "Action", "wait 0.5", "screen",
                    "click PlayerInventory Backpack1", "wait 0.3", "screen",
                    "aim RecycleButton", "wait 0.3", "Action", "wait 2", "Escape", "click PauseSave", "quit");
                // Its one slot full, the recycler closes its window: the second screen shows it no more.
                Assert.Single(Regex.Matches(output, "Title: Container"));
                string save = File.ReadAllText(Path.Combine(host.DataPath, "Creative-1.json"));
                // Scene ores have ids from 1000001 on, and items inside containers have no position.
                int dropped = Regex.Matches(save, "\\{\"id\":(\\d+),\"gId\":\"Iron\"[^{}]*\\}")
                    .Count(m => !m.Groups[1].Value.StartsWith("100") && !m.Value.Contains("\"pos\":\"0,0,0\""));
                Assert.Equal(2, dropped);
            }
        }
    }
}
