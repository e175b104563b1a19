using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>Job 16: a rocket's launch brings an asteroid onto the asteroid field; its impact hurts the player nearby and leaves ores to mine.</summary>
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
                    "aim LaunchButton", "wait 0.3", "Action", "wait 0.5", "aim AsteroidField", "Move 0 1", "wait 2.2", "Move 0 0", "wait 12", "screen" };
                foreach (string ore in ores)
                {
                    // Walks up to the ore in short steps, then mines it.
                    for (int i = 0; i < 8; i++)
                    {
                        lines.AddRange(new[] { "aim " + ore + "(Clone)", "Move 0 1", "wait 0.1", "Move 0 0" });
                    }
                    lines.AddRange(new[] { "aim " + ore + "(Clone)", "wait 0.3", "screen", "Action", "wait 2.5" });
                }
                lines.AddRange(new[] { "OpenInventory", "screen", "quit" });
                string output = host.Run(lines.ToArray());
                Assert.DoesNotContain("Health/gaugeSlider: 100 of 100", output);
                Assert.Contains(ores, ore => output.Contains("ItemWorldText: " + ore));
                Assert.Contains(ores, ore => output.Contains("Backpack > InventoryBlock(Clone)/groupImage: [" + ore + "]"));
            }
        }
    }
}
