// Stand-in for UnityEngine.Resources (Unity's engine is not available here): loads the game's data from the
// resources folder, src/Resources in the repository. A path "A/B" is the file A/B.<any extension> there:
// - a text file (.txt, .csv, .json, .xml, .bytes...) is a TextAsset;
// - a .json file is also a ScriptableObject when one is asked for: it is created and its fields filled with
//   JsonUtility; the JSON may name its class in a "$type" key (short or full name), else the type asked for is
//   made. A reference to another asset in it is written as that asset's Resources path, loaded in turn.
// Art that has no file (Sprite, AudioClip, Material, Texture2D, Mesh...) is a blank placeholder named after the
// path. GameObject prefabs are the ones the host registers with RegisterPrefab. Each asset is made once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>Environment variable naming the resources folder.</summary>
        public const string rootVariable = "SPACECRAFT_RESOURCES";

        private static readonly string[] textExtensions = { ".txt", ".csv", ".json", ".xml", ".bytes", ".html", ".htm", ".yaml", ".fnt" };

        private static string root;
        private static bool rootSearched;
        private static readonly Dictionary<string, List<Object>> loaded = new Dictionary<string, List<Object>>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

        // ---- Host-facing ----

        /// <summary>
        /// The resources folder: the one set by SetRoot, else the folder named by SPACECRAFT_RESOURCES, else the
        /// first src/Resources found walking up from the program's folder (then from the current folder). Null if
        /// none is found.
        /// </summary>
        public static string GetRoot()
        {
            if (!rootSearched)
            {
                rootSearched = true;
                root = FindRoot();
                if (root == null)
                {
                    Debug.LogWarning("Resources: no resources folder found (set " + rootVariable + ")");
                }
            }
            return root;
        }

        /// <summary>Host-facing: loads from <paramref name="_folder"/> from now on, and forgets what was loaded.</summary>
        public static void SetRoot(string _folder)
        {
            root = string.IsNullOrEmpty(_folder) ? null : Path.GetFullPath(_folder);
            rootSearched = true;
            loaded.Clear();
        }

        /// <summary>
        /// Host-facing: the prefab that Load returns for <paramref name="_path"/> when a GameObject (or one of its
        /// components) is asked for. Register prefabs before loading the data that refers to them.
        /// </summary>
        public static void RegisterPrefab(string _path, GameObject _prefab)
        {
            string key = NormalizePath(_path);
            if (_prefab == null)
            {
                prefabs.Remove(key);
                return;
            }
            PlayerLoop.MakeAsset(_prefab);
            prefabs[key] = _prefab;
        }

        private static string FindRoot()
        {
            string fromEnvironment = Environment.GetEnvironmentVariable(rootVariable);
            if (!string.IsNullOrWhiteSpace(fromEnvironment))
            {
                return Path.GetFullPath(fromEnvironment);
            }
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo folder = new DirectoryInfo(start); folder != null; folder = folder.Parent)
                {
                    string candidate = Path.Combine(folder.FullName, "src", "Resources");
                    if (Directory.Exists(candidate))
                    {
                        return candidate;
                    }
                }
            }
            return null;
        }

        // ---- Load ----

        public static Object Load(string _path)
        {
            return Load(_path, typeof(Object));
        }

        public static T Load<T>(string _path) where T : Object
        {
            return Load(_path, typeof(T)) as T;
        }

        public static Object Load(string _path, Type _systemTypeInstance)
        {
            if (_path == null)
            {
                throw new ArgumentNullException(nameof(_path));
            }
            Type type = _systemTypeInstance ?? typeof(Object);
            string key = NormalizePath(_path);
            Object asset = LoadFromFileOrPrefab(key, type);
            if (asset == null && IsPlaceholderType(type))
            {
                asset = CreatePlaceholder(key, type);
                Remember(key, asset);
            }
            return asset;
        }

        public static T[] LoadAll<T>(string _path) where T : Object
        {
            return LoadAll(_path, typeof(T)).Cast<T>().ToArray();
        }

        /// <summary>Every asset of the type under a folder and its subfolders, in path order.</summary>
        public static Object[] LoadAll(string _path, Type _systemTypeInstance)
        {
            Type type = _systemTypeInstance ?? typeof(Object);
            string folderKey = NormalizePath(_path);
            SortedSet<string> paths = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
            string folder = FindFolder(folderKey);
            if (folder != null)
            {
                foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                {
                    string relative = Path.GetRelativePath(folder, file).Replace('\\', '/');
                    string withoutExtension = relative.Substring(0, relative.Length - Path.GetExtension(relative).Length);
                    paths.Add(folderKey.Length == 0 ? withoutExtension : folderKey + "/" + withoutExtension);
                }
            }
            foreach (string prefabPath in prefabs.Keys)
            {
                if (folderKey.Length == 0 || prefabPath.StartsWith(folderKey + "/", StringComparison.OrdinalIgnoreCase))
                {
                    paths.Add(prefabPath);
                }
            }
            List<Object> found = new List<Object>();
            foreach (string path in paths)
            {
                Object asset = LoadFromFileOrPrefab(path, type);
                if (asset == null && IsPlaceholderType(type) && FindFiles(path).Any(f => !IsTextFile(f)))
                {
                    asset = CreatePlaceholder(path, type);
                    Remember(path, asset);
                }
                if (asset != null && !found.Contains(asset))
                {
                    found.Add(asset);
                }
            }
            return found.ToArray();
        }

        private static Object LoadFromFileOrPrefab(string _key, Type _type)
        {
            if (loaded.TryGetValue(_key, out List<Object> assets))
            {
                Object cached = assets.FirstOrDefault(a => a && _type.IsInstanceOfType(a));
                if (cached != null)
                {
                    return cached;
                }
            }
            if (typeof(GameObject).IsAssignableFrom(_type) || typeof(Component).IsAssignableFrom(_type))
            {
                return LoadFromPrefab(_key, _type);
            }
            if (_type == typeof(Object) && prefabs.ContainsKey(_key))
            {
                return LoadFromPrefab(_key, typeof(GameObject));
            }
            foreach (string file in FindFiles(_key))
            {
                Object asset = LoadFile(file, _key, _type);
                if (asset != null)
                {
                    return asset;
                }
            }
            return null;
        }

        private static Object LoadFromPrefab(string _key, Type _type)
        {
            if (!prefabs.TryGetValue(_key, out GameObject prefab) || !prefab)
            {
                return null;
            }
            if (_type.IsInstanceOfType(prefab))
            {
                return prefab;
            }
            return typeof(Component).IsAssignableFrom(_type) ? prefab.GetComponent(_type) : null;
        }

        private static Object LoadFile(string _file, string _key, Type _type)
        {
            if (!IsTextFile(_file))
            {
                return null;
            }
            bool isJson = string.Equals(Path.GetExtension(_file), ".json", StringComparison.OrdinalIgnoreCase);
            bool wantsAsset = typeof(ScriptableObject).IsAssignableFrom(_type) || _type == typeof(Object);
            if (isJson && wantsAsset)
            {
                Object asset = LoadScriptableObject(_file, _key, _type);
                if (asset != null)
                {
                    return asset;
                }
            }
            if (_type.IsAssignableFrom(typeof(TextAsset)))
            {
                TextAsset text = new TextAsset(File.ReadAllBytes(_file), Path.GetFileNameWithoutExtension(_file));
                Remember(_key, text);
                return text;
            }
            return null;
        }

        /// <summary>
        /// Creates the asset, fills its fields from the JSON (references to other assets loaded by their paths),
        /// then wakes it (Awake, OnEnable) as Unity does once an asset is read.
        /// </summary>
        private static Object LoadScriptableObject(string _file, string _key, Type _type)
        {
            JObject json;
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(File.ReadAllText(_file))))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    json = JObject.Load(reader);
                }
            }
            catch (JsonException e)
            {
                Debug.LogError("Resources: " + _file + " is not a JSON object: " + e.Message);
                return null;
            }
            Type concrete = _type;
            if (json.TryGetValue("$type", out JToken typeName) && typeName.Type == JTokenType.String)
            {
                Type named = FindAssetType((string)typeName);
                if (named == null)
                {
                    Debug.LogWarning("Resources: unknown type " + typeName + " in " + _file);
                }
                else if (!_type.IsAssignableFrom(named))
                {
                    return null;
                }
                else
                {
                    concrete = named;
                }
            }
            if (!typeof(ScriptableObject).IsAssignableFrom(concrete) || concrete == typeof(ScriptableObject) || concrete.IsAbstract)
            {
                return null;
            }
            ScriptableObject asset = (ScriptableObject)Activator.CreateInstance(concrete, true);
            asset.name = Path.GetFileNameWithoutExtension(_file);
            // Remembered before its fields are read, so that assets referring to each other get this one.
            Remember(_key, asset);
            using (JsonReader reader = json.CreateReader())
            {
                JsonUtility.Populate(reader, asset, Load);
            }
            PlayerLoop.CallAssetMethod(asset, "Awake");
            PlayerLoop.CallAssetMethod(asset, "OnEnable");
            return asset;
        }

        private static Type FindAssetType(string _name)
        {
            lock (typesByName)
            {
                if (typesByName.TryGetValue(_name, out Type cached))
                {
                    return cached;
                }
            }
            Type found = null;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                found = types.FirstOrDefault(t => typeof(ScriptableObject).IsAssignableFrom(t) && (t.FullName == _name || t.Name == _name));
                if (found != null)
                {
                    break;
                }
            }
            if (found != null)
            {
                lock (typesByName)
                {
                    typesByName[_name] = found;
                }
            }
            return found;
        }

        // ---- Placeholders ----

        /// <summary>Art and other engine assets, which have no data here: a blank one stands in for each.</summary>
        private static bool IsPlaceholderType(Type _type)
        {
            return typeof(Object).IsAssignableFrom(_type) && _type != typeof(Object) && !_type.IsAbstract
                && !typeof(GameObject).IsAssignableFrom(_type) && !typeof(Component).IsAssignableFrom(_type)
                && !typeof(ScriptableObject).IsAssignableFrom(_type) && !typeof(TextAsset).IsAssignableFrom(_type);
        }

        private static Object CreatePlaceholder(string _key, Type _type)
        {
            Object placeholder = null;
            if (_type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                placeholder = (Object)Activator.CreateInstance(_type, true);
            }
            else
            {
                // No parameterless constructor (a texture wants its size): the one of fewest integers, given 1s.
                ConstructorInfo sized = _type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(c => c.GetParameters().All(p => p.ParameterType == typeof(int)))
                    .OrderBy(c => c.GetParameters().Length)
                    .FirstOrDefault();
                placeholder = sized != null
                    ? (Object)sized.Invoke(Enumerable.Repeat((object)1, sized.GetParameters().Length).ToArray())
                    : (Object)RuntimeHelpers.GetUninitializedObject(_type);
            }
            placeholder.name = GetAssetName(_key);
            return placeholder;
        }

        // ---- Paths and files ----

        private static string NormalizePath(string _path)
        {
            return (_path ?? "").Replace('\\', '/').Trim().Trim('/');
        }

        private static string GetAssetName(string _key)
        {
            int slash = _key.LastIndexOf('/');
            return slash < 0 ? _key : _key.Substring(slash + 1);
        }

        private static bool IsTextFile(string _file)
        {
            return textExtensions.Contains(Path.GetExtension(_file).ToLowerInvariant());
        }

        private static void Remember(string _key, Object _asset)
        {
            if (!loaded.TryGetValue(_key, out List<Object> assets))
            {
                assets = new List<Object>();
                loaded[_key] = assets;
            }
            assets.Add(_asset);
        }

        /// <summary>The folder for a path of folders, matched without regard to case.</summary>
        private static string FindFolder(string _key)
        {
            string folder = GetRoot();
            if (folder == null || !Directory.Exists(folder))
            {
                return null;
            }
            if (_key.Length == 0)
            {
                return folder;
            }
            foreach (string part in _key.Split('/'))
            {
                string exact = Path.Combine(folder, part);
                if (Directory.Exists(exact))
                {
                    folder = exact;
                    continue;
                }
                folder = Directory.GetDirectories(folder).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
                if (folder == null)
                {
                    return null;
                }
            }
            return folder;
        }

        /// <summary>The files A/B.* for the path A/B, .json first, then the other text files, then the rest.</summary>
        private static List<string> FindFiles(string _key)
        {
            int slash = _key.LastIndexOf('/');
            string folder = FindFolder(slash < 0 ? "" : _key.Substring(0, slash));
            if (folder == null || _key.Length == 0)
            {
                return new List<string>();
            }
            string name = GetAssetName(_key);
            return Directory.GetFiles(folder)
                .Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => string.Equals(Path.GetExtension(f), ".json", StringComparison.OrdinalIgnoreCase) ? 0 : IsTextFile(f) ? 1 : 2)
                .ThenBy(f => f, StringComparer.Ordinal)
                .ToList();
        }
    }
}
