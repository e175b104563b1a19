using System.IO;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// Jobs 5 and 6: what the player aims at is shown and acted on; ore is mined and a loose item picked up into the
    /// backpack; an aimed optimizer shows its range, an aimed teleporter its glow.
    /// </summary>
    public class GatherTests
    {
        [Fact]
        public void AimedOreIsMinedAndLooseItemPickedUp()
        {
            using (HostRun host = new HostRun())
            {
                string output = host.Run("click Play", "click NewGameButton", "click Create", "click OpenSave", "wait 3",
                    "Action", "wait 0.5", "OpenInventory", "screen", "CloseUi", "wait 0.5",
                    "aim IronRock1", "Move 0 1", "wait 1", "Move 0 0", "aim IronRock1", "wait 0.3", "screen", "Action", "wait 2",
                    "aim LooseOxygenCapsule", "Move 0 1", "wait 0.4", "Move 0 0", "aim LooseOxygenCapsule", "wait 0.3", "Action", "wait 1",
                    "OpenInventory", "screen", "CloseUi", "wait 0.5", "Escape", "click PauseSave", "quit");
                string[] parts = output.Split("Title: Equipment");
                Assert.DoesNotContain("groupImage: [", parts[1]);
                Assert.Contains("ItemWorldText: Iron", parts[1]);
                Assert.Contains("Backpack > InventoryBlock(Clone)/groupImage: [Iron]", parts[2]);
                Assert.Contains("Backpack > InventoryBlock(Clone)/groupImage: [OxygenCapsule1]", parts[2]);
                string save = File.ReadAllText(Path.Combine(host.DataPath, "Standard-1.json"));
                Assert.Contains("\"gId\":\"OxygenCapsule1\"", save);
                // The optimizer shows its range sphere while aimed at; the teleporter shows its glow while aimed at.
                new SaveEdit(Path.Combine(host.DataPath, "Standard-1.json")).Player("540,1,470").WorldObject(300000001, "Optimizer1", "538,0,473")
                    .WorldObject(300000002, "Teleporter1", "541.8,0,470").Write();
                output += host.Run("click Play", "click OpenSave", "wait 1", "aim Optimizer1(Clone)", "wait 0.3", "where RangeViewer", "where HoverGlow",
                    "aim Teleporter1(Clone)", "wait 0.3", "where RangeViewer", "where HoverGlow", "quit");
                Assert.Contains("RangeViewer at 538,0,473", output);
                Assert.Contains("(where HoverGlow: nothing there)", output);
                Assert.Contains("(where RangeViewer: nothing there)", output);
                Assert.Contains("HoverGlow at 541.8,", output);
                Assert.DoesNotContain("Exception", output);

                // By the wreck east of the first landing site: its door, aimed at, shows its tooltip icon; aimed away, none.
                new SaveEdit(Path.Combine(host.DataPath, "Standard-1.json")).Player("579,2.67,494.1").Write();
                string wreck = host.Run("click Play", "click OpenSave", "wait 1.5", "aim WreckDoor", "wait 0.3", "where IconWorldDisplayer", "aim WreckSign", "wait 0.3", "where IconWorldDisplayer", "quit");
                Assert.Contains("IconWorldDisplayer at 581.2,6.72,494.1", wreck);
                Assert.Contains("(where IconWorldDisplayer: nothing there)", wreck);
            }
        }
    }
}
