using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>The gauges drain outside, a drink from the backpack refills thirst, and death in Hardcore deletes the save.</summary>
    public class SurviveTests
    {
        public static List<float> Gauge(string _output, string _gauge)
        {
            string prefix = _gauge + "/gaugeSlider: ";
            return _output.Split('\n').Where(l => l.StartsWith(prefix))
                .Select(l => float.Parse(l.Substring(prefix.Length).Split(' ')[0], CultureInfo.InvariantCulture)).ToList();
        }

        [Fact]
        public void GaugesDrainDrinkRefillsAndHardcoreDeathDeletesTheSave()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "type GameMode Hardcore", "click Create", "click OpenSave", "wait 3",
                    "aim LooseWaterBottle", "Move 0 1", "wait 0.5", "Move 0 0", "aim LooseWaterBottle", "wait 0.3", "Action", "wait 40",
                    "LookDirection 0 0", "Move 0 1", "wait 2", "Move 0 0", "wait 20", "screen",
                    "OpenInventory", "click WaterBottle1 right", "wait 0.5", "CloseUi", "screen", "wait 120", "screen", "quit");
                List<float> oxygen = Gauge(output, "Oxygen");
                List<float> thirst = Gauge(output, "Thirst");
                Assert.True(oxygen[0] < 100f && thirst[0] < 100f, "oxygen and thirst drain outside the pod");
                Assert.True(thirst[0] < 92f, "thirst is well under the point where drinking is refused");
                Assert.True(thirst[1] > thirst[0], "the water bottle refills thirst");
                Assert.Empty(host.SaveFiles());
                Assert.Contains("Label: Play", output);

                // Out of the pod westward, then into the toxic pool south of it: health falls while the player stands in it.
                List<float> health = Gauge(host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 3", "aim IronRock1", "Move 0 1", "wait 0.8",
                    "Move 0 0", "aim ToxicPool", "Move 0 1", "wait 2.2", "Move 0 0", "screen", "wait 3", "screen", "Escape", "click PauseSave", "quit"), "Health");
                Assert.True(health[1] <= health[0] - 10f, "the toxic pool hurts");
                // A player found under the ground is brought back to the pod.
                new SaveEdit(Path.Combine(host.DataPath, "Standard-1.json")).Player("600,-40,400").Write();
                Assert.Matches(@"EscapePod\(Clone\) at [-\d.,]+, [0-3](\.\d+)? m from the player", host.Run("click Play", "click OpenSave", "wait 1", "where EscapePod(Clone)", "quit"));
            }
        }
    }
}
