// Stand-in for UnityEngine.SceneManagement (Unity's engine is not available here): scenes are code that the host
// registers by name; loading one builds it, wakes its objects and, in single mode, destroys the previous scenes'
// objects but the DontDestroyOnLoad ones.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal int handleValue;

        public int handle
        {
            get { return handleValue; }
        }

        public string name
        {
            get { return SceneManager.NameOf(handleValue); }
        }

        /// <summary>
        /// A fixed folder in this stub; Unity gives the path the scene has in the project.
        /// </summary>
        public string path
        {
            get { return "Assets/Scenes/" + name + ".unity"; }
        }

        public int buildIndex
        {
            get { return SceneManager.BuildIndexOf(name); }
        }

        public bool isLoaded
        {
            get { return SceneManager.IsLoaded(handleValue); }
        }

        public int rootCount
        {
            get { return GetRootGameObjects().Length; }
        }

        public GameObject[] GetRootGameObjects()
        {
            int own = handleValue;
            return GameObject.AllGameObjects().Where(g => g.transform.parent == null && g.gameObjectScene.handleValue == own).ToArray();
        }

        public static bool operator ==(Scene _a, Scene _b)
        {
            return _a.handleValue == _b.handleValue;
        }

        public static bool operator !=(Scene _a, Scene _b)
        {
            return _a.handleValue != _b.handleValue;
        }

        public override bool Equals(object _other)
        {
            return _other is Scene other && other.handleValue == handleValue;
        }

        public override int GetHashCode()
        {
            return handleValue;
        }
    }

    public static class SceneUtility
    {
        /// <summary>
        /// An index outside the registered scenes gives "Assets/Scenes/.unity" in this stub, where
        /// Unity gives an empty string.
        /// </summary>
        public static string GetScenePathByBuildIndex(int _buildIndex)
        {
            return "Assets/Scenes/" + SceneManager.NameAt(_buildIndex) + ".unity";
        }
    }

    public static class SceneManager
    {
        private class LoadedScene
        {
            public int handle;
            public string name;
            public bool loaded;
        }

        private class PendingLoad
        {
            public string name;
            public LoadSceneMode mode;
            public AsyncOperation operation;
            public bool unload;
        }

        private static readonly List<KeyValuePair<string, Action>> registered = new List<KeyValuePair<string, Action>>();
        private static readonly List<LoadedScene> scenes = new List<LoadedScene>();
        private static readonly List<PendingLoad> pending = new List<PendingLoad>();
        private static int nextHandle = 2;
        private static int activeHandle;
        private static int buildingHandle;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        internal static Scene dontDestroyOnLoadScene
        {
            get { return new Scene { handleValue = 1 }; }
        }

        /// <summary>The host registers each scene under its name with the code that builds it.</summary>
        public static void RegisterScene(string _name, Action _build)
        {
            registered.RemoveAll(p => p.Key == _name);
            registered.Add(new KeyValuePair<string, Action>(_name, _build));
        }

        internal static string NameOf(int _handle)
        {
            if (_handle == 1) { return "DontDestroyOnLoad"; }
            return scenes.FirstOrDefault(s => s.handle == _handle)?.name ?? "";
        }

        internal static string NameAt(int _index)
        {
            return _index >= 0 && _index < registered.Count ? registered[_index].Key : "";
        }

        internal static int BuildIndexOf(string _name)
        {
            return registered.FindIndex(p => p.Key == _name);
        }

        internal static bool IsLoaded(int _handle)
        {
            return scenes.Any(s => s.handle == _handle && s.loaded);
        }

        internal static Scene GetSceneForNewObjects()
        {
            if (buildingHandle != 0) { return new Scene { handleValue = buildingHandle }; }
            if (activeHandle == 0)
            {
                LoadedScene untitled = new LoadedScene { handle = nextHandle++, name = "Untitled", loaded = true };
                scenes.Add(untitled);
                activeHandle = untitled.handle;
            }
            return new Scene { handleValue = activeHandle };
        }

        public static int sceneCount
        {
            get { return scenes.Count; }
        }

        public static int sceneCountInBuildSettings
        {
            get { return registered.Count; }
        }

        public static Scene GetSceneAt(int _index)
        {
            return new Scene { handleValue = scenes[_index].handle };
        }

        public static Scene GetSceneByName(string _name)
        {
            LoadedScene scene = scenes.FirstOrDefault(s => s.name == _name);
            return new Scene { handleValue = scene != null ? scene.handle : 0 };
        }

        public static void LoadScene(string _name)
        {
            LoadScene(_name, LoadSceneMode.Single);
        }

        public static void LoadScene(string _name, LoadSceneMode _mode)
        {
            Queue(_name, _mode, false);
        }

        public static void LoadScene(int _buildIndex)
        {
            LoadScene(NameAt(_buildIndex));
        }

        public static AsyncOperation LoadSceneAsync(string _name)
        {
            return LoadSceneAsync(_name, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string _name, LoadSceneMode _mode)
        {
            return Queue(_name, _mode, false);
        }

        public static AsyncOperation LoadSceneAsync(int _buildIndex)
        {
            return LoadSceneAsync(NameAt(_buildIndex));
        }

        /// <summary>
        /// In this stub the last loaded scene can be unloaded too, which leaves no active scene
        /// until another loads; Unity refuses to unload the last loaded scene.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string _name)
        {
            if (!GetSceneByName(_name).isLoaded) { return null; }
            return Queue(_name, LoadSceneMode.Additive, true);
        }

        public static AsyncOperation UnloadSceneAsync(Scene _scene)
        {
            return UnloadSceneAsync(_scene.name);
        }

        private static AsyncOperation Queue(string _name, LoadSceneMode _mode, bool _unload)
        {
            if (!_unload && BuildIndexOf(_name) < 0)
            {
                Debug.LogError("Scene '" + _name + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            AsyncOperation operation = new AsyncOperation();
            pending.Add(new PendingLoad { name = _name, mode = _mode, operation = operation, unload = _unload });
            return operation;
        }

        /// <summary>Carries out the loads and unloads asked for since the last frame; the player loop calls it.</summary>
        internal static void ProcessPendingLoads()
        {
            while (pending.Count > 0)
            {
                PendingLoad load = pending[0];
                pending.RemoveAt(0);
                if (!load.operation.allowSceneActivation)
                {
                    pending.Add(load);
                    return;
                }
                if (load.unload)
                {
                    Unload(load.name);
                }
                else
                {
                    Load(load.name, load.mode);
                }
                load.operation.Complete();
            }
        }

        private static void Unload(string _name)
        {
            LoadedScene scene = scenes.FirstOrDefault(s => s.name == _name);
            if (scene == null) { return; }
            scene.loaded = false;
            PlayerLoop.DestroyScene(new Scene { handleValue = scene.handle });
            scenes.Remove(scene);
            if (activeHandle == scene.handle)
            {
                activeHandle = scenes.Count > 0 ? scenes[0].handle : 0;
            }
            sceneUnloaded?.Invoke(new Scene { handleValue = scene.handle });
        }

        private static void Load(string _name, LoadSceneMode _mode)
        {
            if (_mode == LoadSceneMode.Single)
            {
                foreach (LoadedScene old in scenes.ToList())
                {
                    Unload(old.name);
                }
            }
            LoadedScene scene = new LoadedScene { handle = nextHandle++, name = _name, loaded = true };
            scenes.Add(scene);
            if (_mode == LoadSceneMode.Single || activeHandle == 0)
            {
                activeHandle = scene.handle;
            }
            Scene loaded = new Scene { handleValue = scene.handle };
            int previousBuilding = buildingHandle;
            buildingHandle = scene.handle;
            try
            {
                using (PlayerLoop.DeferWake())
                {
                    registered[BuildIndexOf(_name)].Value();
                }
            }
            finally
            {
                buildingHandle = previousBuilding;
            }
            foreach (GameObject root in loaded.GetRootGameObjects())
            {
                PlayerLoop.WakeHierarchy(root);
            }
            sceneLoaded?.Invoke(loaded, _mode);
        }
    }
}
