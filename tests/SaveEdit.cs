using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace SpaceCraft.Tests
{
    /// <summary>
    /// Changes a save written by the game (JSONExport's sections joined by '@'): adds world objects and inventories,
    /// fills an inventory, moves the player. For tests whose setting would take too long to build by input.
    /// </summary>
    public class SaveEdit
    {
        private readonly string path;
        private readonly string[] sections;
        private readonly List<string> worldObjects = new List<string>();
        private readonly List<string> inventories = new List<string>();

        public SaveEdit(string _path)
        {
            path = _path;
            sections = File.ReadAllText(_path).Split('@');
        }

        /// <summary>A world object; items inside an inventory have no position; growth is a machine's progress (0 to 100).</summary>
        public SaveEdit WorldObject(int _id, string _groupId, string _position = "0,0,0", int _inventoryId = 0, string _text = "", int _growth = 0)
        {
            worldObjects.Add(JsonUtility.ToJson(new JsonableWorldObject(_id, _groupId, _inventoryId, "", _position, "0,0,0,1", "", _text, 0, "", _growth, 0)));
            return this;
        }

        /// <summary>An inventory with the world objects of those ids, and its logistics (demand and supply group ids, priority).</summary>
        public SaveEdit Inventory(int _id, int _size, IEnumerable<int> _worldObjectIds, string _demand = null, string _supply = null, int _priority = 0)
        {
            inventories.Add(JsonUtility.ToJson(new JsonableInventory(_id, string.Join(",", _worldObjectIds), _size, _demand ?? "", _supply ?? "", _priority)));
            return this;
        }

        /// <summary>Puts the world objects of those ids in an inventory the save already has.</summary>
        public SaveEdit Fill(int _inventoryId, params int[] _worldObjectIds)
        {
            string before = "{\"id\":" + _inventoryId + ",\"woIds\":\"";
            int start = sections[3].IndexOf(before) + before.Length;
            int end = sections[3].IndexOf('"', start);
            string ids = string.Join(",", sections[3].Substring(start, end - start).Split(',').Where(s => s.Length > 0).Concat(_worldObjectIds.Select(i => i.ToString())));
            sections[3] = sections[3].Substring(0, start) + ids + sections[3].Substring(end);
            return this;
        }

        /// <summary>A value of the world's state: a world unit's level (unitOxygenLevel, unitPlantsLevel…) or the tokens (terraTokens).</summary>
        public SaveEdit WorldUnit(string _field, float _value)
        {
            sections[0] = System.Text.RegularExpressions.Regex.Replace(sections[0], "\"" + _field + "\":[^,}]*", "\"" + _field + "\":" + _value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return this;
        }

        /// <summary>A game setting of the save (worldSeed, randomizeMineables…), its value as JSON.</summary>
        public SaveEdit Setting(string _field, string _value)
        {
            sections[7] = System.Text.RegularExpressions.Regex.Replace(sections[7], "\"" + _field + "\":[^,}]*", "\"" + _field + "\":" + _value);
            return this;
        }

        /// <summary>Where the player stands when the save opens.</summary>
        public SaveEdit Player(string _position)
        {
            int start = sections[1].IndexOf("\"playerPosition\":\"") + "\"playerPosition\":\"".Length;
            sections[1] = sections[1].Substring(0, start) + _position + sections[1].Substring(sections[1].IndexOf('"', start));
            return this;
        }

        public void Write()
        {
            sections[2] = Append(sections[2], worldObjects);
            sections[3] = Append(sections[3], inventories);
            File.WriteAllText(path, string.Join("@", sections));
        }

        private static string Append(string _section, List<string> _lines)
        {
            return _lines.Count == 0 ? _section : _section.TrimEnd('\n', '\r') + "|\n" + string.Join("|\n", _lines) + "\n";
        }
    }
}
