/*
 * Drives a game host through scripted inputs and checks the player's movement from the "Position:
 * " lines that each "screen" command prints. Positions turns those lines into vectors in the order
 * they were printed, so the test indexes them by screen; other tests reuse it for the same
 * purpose.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>Walk, jump, run, look and fly, read from the HUD's position of the player.</summary>
    public class MoveTests
    {
        public static List<Vector3> Positions(string _output)
        {
            // Each "Position: x:y:z" line is split on ':' and parsed with the invariant culture,
            // so a decimal point reads the same under any locale; lines with any other start are
            // skipped.
            return _output.Split('\n').Where(l => l.StartsWith("Position: "))
                .Select(l => l.Substring("Position: ".Length).Trim().Split(':'))
                .Select(p => new Vector3(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture)))
                .ToList();
        }

        [Fact]
        public void InputsMoveThePlayerAsPlayerMovableSays()
        {
            using (HostRun host = new HostRun())
            {
                List<Vector3> at = Positions(host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 3", "screen",
                    "Move 0 1", "wait 1", "Move 0 0", "screen",
                    "Jump", "wait 0.5", "screen", "wait 1.5", "screen",
                    "Run 1", "Move 0 1", "wait 1", "Move 0 0", "Run 0", "screen",
                    "LookDirection 2000 0", "Move 0 1", "wait 1", "Move 0 0", "screen",
                    "DevSecretKey 1", "SwitchFlyMode", "DevSecretKey 0", "Jump 1", "wait 1", "Jump 0", "screen", "quit"));
                // Seven screens give seven positions; a screen with no position line would shift
                // every index below.
                Assert.Equal(7, at.Count);
                Assert.InRange(at[1].z - at[0].z, 4f, 6f);
                Assert.True(at[2].y > at[1].y, "the jump lifts the player");
                // Two seconds after the jump, the player is back at exactly the height walked to.
                Assert.Equal(at[1].y, at[3].y);
                // Running for the same second covers 7 to 9 m, where walking covered 4 to 6.
                Assert.InRange(at[4].z - at[3].z, 7f, 9f);
                Assert.True(Mathf.Abs(at[5].x - at[4].x) > 2f, "looking aside turns the walk");
                Assert.True(at[6].y - at[5].y > 5f, "fly mode rises while jump is held");

                // Over the wreck east of the landing site, a no-fly zone: jump held in fly mode does not lift the player.
                at = Positions(host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 3", "aim LootCrate", "Move 0 1", "wait 2", "Move 0 0",
                    "aim SectorEnter", "Move 0 1", "wait 4.5", "Move 0 0", "screen", "DevSecretKey 1", "SwitchFlyMode", "DevSecretKey 0", "Jump 1", "wait 2", "Jump 0", "screen", "quit"));
                // at[0] comes before fly mode and at[1] after two seconds of held jump, so equal
                // heights mean no lift at all.
                Assert.Equal(at[0].y, at[1].y);
            }
        }
    }
}
