using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>A rocket's launch brings an asteroid onto the asteroid field; its impact hurts the player nearby and leaves ores, and the event ends as its data says.</summary>
    public class AsteroidTests
    {
        private static readonly string[] ores = { "Iron", "Cobalt", "Titanium", "Iridium" };

        [Fact]
        public void AsteroidFallsAndLeavesOres()
        {
            using (HostRun host = new HostRun())
            {
                host.Run("click Play", "click NewGameButton", "type GameMode Creative", "click Create", "click OpenSave", "wait 1", "Escape", "click PauseSave", "quit");
                // The asteroid field is the open ground around 1500, 0, 1500; a launch platform stands south of it with a rocket on its pad.
                new SaveEdit(Path.Combine(host.DataPath, "Creative-1.json")).Player("1500,1,1483")
                    .WorldObject(300000001, "LaunchPlatform", "1500,0,1486").WorldObject(300000002, "RocketOxygen1", "1500,0.5,1486").Write();
                List<string> lines = new List<string> { "click Play", "click OpenSave", "wait 1", "aim LaunchButton", "Move 0 1", "wait 0.4", "Move 0 0",
                    "aim LaunchButton", "wait 0.3", "screen", "Action", "wait 0.5", "aim AsteroidField", "Move 0 1", "wait 2.9", "Move 0 0", "wait 15", "screen" };
                // The player turns to each kind of ore the impact may have left.
                lines.AddRange(ores.Select(ore => "aim " + ore + "(Clone)"));
                lines.AddRange(new[] { "wait 12", "click #end", "screen", "quit" });
                string output = host.Run(lines.ToArray());
                // Health before the launch, then after the impact.
                string[] health = Regex.Matches(output, "Health/gaugeSlider: (\\d+) of 100").Select(m => m.Groups[1].Value).ToArray();
                Assert.Equal(new[] { "100" }, health.Take(1));
                Assert.NotEqual("100", health.Last());
                Assert.Contains(ores, ore => !output.Contains("(aim " + ore + "(Clone): nothing there)"));
                // The asteroid event's sound plays while it lasts and stops when its 20 s are over.
                string[] screens = output.Split("(click #end: nothing there)");
                Assert.Contains("Playing meteoAudioSource: MeteoAsteroid", screens[0]);
                Assert.DoesNotContain("MeteoAsteroid", screens[1]);
            }
        }
    }
}
