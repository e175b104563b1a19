using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// A save written as JSONExport writes one, for a test to open from the intro: the pod and the player at the first
    /// landing site (the player facing north), machines placed around it with their inventories, the world's values.
    /// Also reads a save back after the game wrote it.
    /// </summary>
    public sealed class TestSave
    {
        public static readonly Vector3 site = new Vector3(558.2f, 2.47f, 494.1f);
        private readonly JsonableWorldState worldState;
        private readonly List<JsonableWorldObject> objects = new List<JsonableWorldObject>();
        private readonly List<JsonableInventory> inventories = new List<JsonableInventory>();
        private readonly List<int> backpack = new List<int>();
        private readonly List<int> equipment = new List<int>();
        private readonly List<JsonableTerrainLayer> terrainLayers = new List<JsonableTerrainLayer>();
        private int nextId = 201000001;
        private int nextInventory = 10;

        public List<JsonableWorldObject> Objects { get { return objects; } }
        public List<JsonableInventory> Inventories { get { return inventories; } }
        public JsonableWorldState WorldState { get { return worldState; } }
        public List<JsonableTerrainLayer> TerrainLayers { get { return terrainLayers; } }

        public TestSave(float _oxygen = 0f, float _heat = 0f, float _pressure = 0f)
        {
            worldState = new JsonableWorldState(_oxygen, _heat, _pressure, 0f, 0f, 0f, 0, 0);
            Place("EscapePod", 0f, 0f, 0, "", 0);
        }

        /// <summary>
        /// A constructible _east and _north metres from the pod, with an inventory holding _items when some are given (else
        /// the game makes its inventory when it places it).
        /// </summary>
        public TestSave Machine(string _group, float _east, float _north, string _linkedGroups = "", int _growth = 0, params string[] _items)
        {
            int inventory = 0;
            if (_items.Length > 0)
            {
                inventory = nextInventory++;
                inventories.Add(new JsonableInventory(inventory, string.Join(",", _items.Select(Item)), 10));
            }
            Place(_group, _east, _north, inventory, _linkedGroups, _growth);
            return this;
        }

        public TestSave Backpack(params string[] _items)
        {
            backpack.AddRange(_items.Select(Item));
            return this;
        }

        public TestSave Equipment(params string[] _items)
        {
            equipment.AddRange(_items.Select(Item));
            return this;
        }

        public void Write(string _dataPath)
        {
            inventories.Insert(0, new JsonableInventory(1, string.Join(",", backpack), 12));
            inventories.Insert(1, new JsonableInventory(2, string.Join(",", equipment), 4));
            string[] chunks =
            {
                JsonUtility.ToJson(worldState), JsonUtility.ToJson(new JsonablePlayerState(site, Quaternion.identity)),
                string.Join("|", objects.Select(o => JsonUtility.ToJson(o))), string.Join("|", inventories.Select(i => JsonUtility.ToJson(i))),
                "{\"craftedObjects\":0,\"totalSaveFileLoad\":0,\"totalSaveFileTime\":0}", "", "",
                "{\"modifierTerraformationPace\":1.0,\"modifierPowerConsumption\":1.0,\"modifierGaugeDrain\":1.0,\"modifierMeteoOccurence\":1.0,"
                    + "\"mode\":\"Standard\",\"dyingConsequencesLabel\":\"DropSomeItems\",\"startLocationLabel\":\"Standard\",\"worldSeed\":1,\"hasPlayedIntro\":true}",
                ""
            };
            Directory.CreateDirectory(_dataPath);
            File.WriteAllText(Path.Combine(_dataPath, "Standard-1.json"), string.Join("@", chunks) + "@");
        }

        /// <summary>The save the game wrote: its world values, player, objects, inventories and terrain layers, as the game reads them back.</summary>
        public static TestSave Read(string _dataPath, out JsonablePlayerState _player)
        {
            string[] chunks = File.ReadAllText(Path.Combine(_dataPath, "Standard-1.json")).Replace("\n", "").Replace("\r", "").Split('@');
            TestSave save = new TestSave();
            save.objects.Clear();
            JsonUtility.FromJsonOverwrite(chunks[0], save.worldState);
            save.objects.AddRange(chunks[2].Split('|').Where(s => s != "").Select(JsonUtility.FromJson<JsonableWorldObject>));
            save.inventories.AddRange(chunks[3].Split('|').Where(s => s != "").Select(JsonUtility.FromJson<JsonableInventory>));
            save.terrainLayers.AddRange(chunks[8].Split('|').Where(s => s != "").Select(JsonUtility.FromJson<JsonableTerrainLayer>));
            _player = JsonUtility.FromJson<JsonablePlayerState>(chunks[1]);
            return save;
        }

        /// <summary>What each "screen" showed on the line that starts with _name, in turn.</summary>
        public static List<string> Lines(string _output, string _name)
        {
            return _output.Split('\n').Where(l => l.StartsWith(_name + ": ")).Select(l => l.Substring(_name.Length + 2).Trim()).ToList();
        }

        public JsonableWorldObject Object(string _group)
        {
            return objects.First(o => o.gId == _group && o.pos != "0,0,0");
        }

        /// <summary>The groups of what an inventory holds: the first placed object of _group's, or inventory _id's.</summary>
        public List<string> Contents(string _group, int _id = 0)
        {
            JsonableInventory inventory = inventories.First(i => i.id == (_id != 0 ? _id : Object(_group).liId));
            return inventory.woIds.Split(',').Where(s => s != "").Select(s => objects.First(o => o.id == int.Parse(s)).gId).ToList();
        }

        private int Item(string _group)
        {
            return Place(_group, 0f, 0f, 0, "", 0, false);
        }

        private int Place(string _group, float _east, float _north, int _inventory, string _linkedGroups, int _growth, bool _placed = true)
        {
            string position = _placed ? DataTreatments.Vector3ToString(site + new Vector3(_east, 0f, _north)) : "0,0,0";
            objects.Add(new JsonableWorldObject(nextId, _group, _inventory, _linkedGroups, position, _placed ? "0,0,0,1" : "0,0,0,0", "", "", 0, "", _growth, 0));
            return nextId++;
        }
    }
}
