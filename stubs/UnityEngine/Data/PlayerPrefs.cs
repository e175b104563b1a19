// Stand-in for UnityEngine.PlayerPrefs (Unity's engine is not available here): preferences kept in a JSON file,
// PlayerPrefs.prefs, under Application.persistentDataPath (not a .json file, which the game would list as a save).
// Read on first use, written on every change and on Save.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>What the file holds: each key under the type it was last set with, as Unity keeps them.</summary>
        private class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        public const string fileName = "PlayerPrefs.prefs";

        private static Store store;
        private static string loadedFrom;

        /// <summary>Host-facing: the file the preferences are kept in.</summary>
        public static string GetFilePath()
        {
            return Path.Combine(Application.persistentDataPath, fileName);
        }

        /// <summary>Forgets what is in memory; the next call reads the file again (used when the data folder changes).</summary>
        internal static void Reload()
        {
            store = null;
            loadedFrom = null;
        }

        private static Store GetStore()
        {
            string path = GetFilePath();
            if (store != null && loadedFrom == path)
            {
                return store;
            }
            store = null;
            if (File.Exists(path))
            {
                try
                {
                    store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(path));
                }
                catch (Exception e)
                {
                    Debug.LogWarning("PlayerPrefs: can't read " + path + " (" + e.Message + "), starting empty");
                }
            }
            store = store ?? new Store();
            store.ints = store.ints ?? new Dictionary<string, int>();
            store.floats = store.floats ?? new Dictionary<string, float>();
            store.strings = store.strings ?? new Dictionary<string, string>();
            loadedFrom = path;
            return store;
        }

        private static void Write()
        {
            Store current = GetStore();
            File.WriteAllText(loadedFrom, JsonConvert.SerializeObject(current, Formatting.Indented));
        }

        private static void RemoveKey(Store _store, string _key)
        {
            _store.ints.Remove(_key);
            _store.floats.Remove(_key);
            _store.strings.Remove(_key);
        }

        public static void SetInt(string _key, int _value)
        {
            Store current = GetStore();
            RemoveKey(current, _key);
            current.ints[_key] = _value;
            Write();
        }

        public static int GetInt(string _key)
        {
            return GetInt(_key, 0);
        }

        public static int GetInt(string _key, int _defaultValue)
        {
            return GetStore().ints.TryGetValue(_key, out int value) ? value : _defaultValue;
        }

        public static void SetFloat(string _key, float _value)
        {
            Store current = GetStore();
            RemoveKey(current, _key);
            current.floats[_key] = _value;
            Write();
        }

        public static float GetFloat(string _key)
        {
            return GetFloat(_key, 0f);
        }

        public static float GetFloat(string _key, float _defaultValue)
        {
            return GetStore().floats.TryGetValue(_key, out float value) ? value : _defaultValue;
        }

        public static string GetString(string _key)
        {
            return GetString(_key, "");
        }

        public static string GetString(string _key, string _defaultValue)
        {
            return GetStore().strings.TryGetValue(_key, out string value) ? value : _defaultValue;
        }

        public static bool HasKey(string _key)
        {
            Store current = GetStore();
            return current.ints.ContainsKey(_key) || current.floats.ContainsKey(_key) || current.strings.ContainsKey(_key);
        }

        public static void Save()
        {
            Write();
        }
    }
}
