/*
 * Tests drone logistics in a real run. A creative save is made, then edited to add a powered drone
 * station with two drones and two empty containers, with the player carrying two iron. One
 * container is set to supply iron and the other to demand it. The test then checks the windows,
 * samples the drone's position over time, and reads the saved inventory.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// One container set to supply iron and another to demand it in their logistics settings; a drone carries the
    /// iron across, its model bobbing as it flies.
    /// </summary>
    public class LogisticsTests
    {
        [Fact]
        public void DroneCarriesIronFromSupplyToDemand()
        {
            using (HostRun host = new HostRun())
            {
                // This first run only produces a creative save to edit.
                host.Run("click Play", "click NewGameButton", "type GameMode Creative", "click Create", "click OpenSave", "wait 1", "Escape", "click PauseSave", "quit");
                string save = Path.Combine(host.DataPath, "Creative-1.json");
                // On open ground: a drone station holding two drones, powered by two reactors, and two empty containers, one
                // north and one far south of the player, who carries two iron.
                new SaveEdit(save).Player("1500,1,1483")
                    .WorldObject(300000001, "DroneStation1", "1510,0,1476", 300000001).WorldObject(300000002, "Drone1").WorldObject(300000009, "Drone1")
                    .Inventory(300000001, 5, new[] { 300000002, 300000009 })
                    .WorldObject(300000003, "Container1", "1500,0,1486", 300000003).Inventory(300000003, 10, new int[0])
                    .WorldObject(300000004, "Container1", "1500,0,1468", 300000004).Inventory(300000004, 10, new int[0])
                    .WorldObject(300000007, "NuclearReactor1", "1470,0,1470").WorldObject(300000008, "NuclearReactor1", "1460,0,1470")
                    .WorldObject(300000005, "Iron").WorldObject(300000006, "Iron").Fill(1, 300000005, 300000006).Write();
                // The player opens the north container and sets it to supply iron, putting both
                // iron into it. The player then walks back to the far south container and sets it
                // to demand iron. The drone and its model are sampled four times, a second apart,
                // and after four more seconds the south container is opened again.
                string output = host.Run("click Play", "click OpenSave", "wait 1", "aim Container1(Clone)", "wait 0.3", "Action", "wait 0.3",
                    "click ContainerInventory LogisticsOpen", "click ContainerInventory SupplyOpen", "click ContainerInventory Iron",
                    "click PlayerInventory Iron", "click PlayerInventory Iron", "screen", "CloseUi", "wait 0.3",
                    "Move 0 -1", "wait 2.5", "Move 0 0", "aim Container1(Clone)", "wait 0.3", "Action", "wait 0.3",
                    "click ContainerInventory LogisticsOpen", "click ContainerInventory DemandOpen", "click ContainerInventory Iron", "screen", "CloseUi",
                    "wait 1", "where Drone1(Clone)", "where Drone1(Clone) Model", "wait 1", "where Drone1(Clone)", "where Drone1(Clone) Model", "wait 1",
                    "where Drone1(Clone)", "where Drone1(Clone) Model", "wait 1", "where Drone1(Clone)", "where Drone1(Clone) Model", "wait 4",
                    "aim Container1(Clone)", "wait 0.3", "Action", "wait 0.3", "screen", "CloseUi", "wait 0.3", "Escape", "click PauseSave", "quit");
                // Splitting on the container title must give four parts: the supply window, the
                // demand window and the final check of the demand container.
                string[] parts = output.Split("Title: Container");
                Assert.Equal(4, parts.Length);
                Assert.Contains("ContainerInventory > SupplySelected/image: [Iron]", parts[1]);
                // Both iron show as separate blocks in the supply container.
                Assert.Equal(2, Regex.Matches(parts[1], "ContainerInventory > InventoryBlock\\(Clone\\)/groupImage: \\[Iron\\]").Count);
                Assert.Contains("ContainerInventory > DemandSelected/image: [Iron]", parts[2]);
                // The demand container holds no iron when it is first set up.
                Assert.DoesNotContain("InventoryBlock(Clone)/groupImage: [Iron]", parts[2]);
                // By the final window both iron have reached the demand container.
                Assert.Equal(2, Regex.Matches(parts[3], "ContainerInventory > InventoryBlock\\(Clone\\)/groupImage: \\[Iron\\]").Count);
                // The drone's model bobs up and down on the drone, which keeps its own path.
                float[] bobs = Regex.Matches(output, @"Drone1\(Clone\) at [^,]+,([-\d.]+),[^\n]*\nDrone1\(Clone\) Model at [^,]+,([-\d.]+),")
                    .Select(m => float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) - float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();
                // At least two different offsets show that the model moves relative to the drone.
                Assert.True(bobs.Distinct().Count() > 1, "the drone's model bobs: " + string.Join(" ", bobs));
                Assert.DoesNotContain("Exception", output);
                // Reads the object ids of inventory 300000004, the demand container's, from the
                // saved file.
                string demandIds = Regex.Match(File.ReadAllText(save), "\\{\"id\":300000004,\"woIds\":\"([^\"]*)\"").Groups[1].Value;
                // The ids are sorted, so the order in which the iron arrived does not matter.
                Assert.Equal(new[] { "300000005", "300000006" }, demandIds.Split(',').OrderBy(id => id));
            }
        }
    }
}
