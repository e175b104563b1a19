// Stand-in for UnityEngine.GameObject (Unity's engine is not available here): components, activation with the
// lifecycle calls, tags, layers, Find, SendMessage and the scene an object belongs to.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Each GameObject is kept in a static list, and activation changes are passed to PlayerLoop.
    /// </summary>
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public enum PrimitiveType
    {
        Sphere = 0,
        Capsule = 1,
        Cylinder = 2,
        Cube = 3,
        Plane = 4,
        Quad = 5
    }

    public sealed class GameObject : Object
    {
        private static readonly List<GameObject> allGameObjects = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();
        private Transform gameObjectTransform;
        private bool selfActive = true;
        private string gameObjectTag = "Untagged";
        internal Scene gameObjectScene;
        internal bool isAsset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string _name) : this(_name, Type.EmptyTypes)
        {
        }

        public GameObject(string _name, params Type[] _components)
        {
            name = _name;
            gameObjectScene = SceneManager.GetSceneForNewObjects();
            Type transformType = _components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            gameObjectTransform = (Transform)Activator.CreateInstance(transformType, true);
            gameObjectTransform.AttachTo(this);
            components.Add(gameObjectTransform);
            allGameObjects.Add(this);
            foreach (Type type in _components)
            {
                if (!typeof(Transform).IsAssignableFrom(type)) { AddComponent(type); }
            }
        }

        internal static List<GameObject> AllGameObjects()
        {
            allGameObjects.RemoveAll(g => g.isDestroyed);
            return allGameObjects.Where(g => !g.transform.root.gameObject.isAsset).ToList();
        }

        public Transform transform
        {
            get { return gameObjectTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer { get; set; }

        public bool isStatic { get; set; }

        public string tag
        {
            get { return gameObjectTag; }
            // Any string is stored here, whereas Unity throws when the tag is not defined.
            set { gameObjectTag = value; }
        }

        public Scene scene
        {
            get { return transform.root.gameObject.gameObjectScene; }
        }

        public bool activeSelf
        {
            get { return selfActive; }
        }

        public bool activeInHierarchy
        {
            get { return selfActive && (transform.parent == null ? !isAsset : transform.parent.gameObject.activeInHierarchy); }
        }

        public bool CompareTag(string _tag)
        {
            return gameObjectTag == _tag;
        }

        internal void SetScene(Scene _scene)
        {
            gameObjectScene = _scene;
        }

        internal void SetActiveWithoutNotify(bool _value)
        {
            selfActive = _value;
        }

        public void SetActive(bool value)
        {
            if (selfActive == value) { return; }
            bool wasActive = activeInHierarchy;
            selfActive = value;
            bool isActive = activeInHierarchy;
            if (wasActive == isActive) { return; }
            if (isActive)
            {
                PlayerLoop.WakeHierarchy(this);
            }
            else
            {
                PlayerLoop.SleepHierarchy(this);
            }
        }

        // ---- Components ----

        internal List<Component> GetComponentsInternal()
        {
            return components;
        }

        internal Component AddComponentWithoutWake(Type _type)
        {
            if (typeof(Transform).IsAssignableFrom(_type))
            {
                if (_type.IsInstanceOfType(gameObjectTransform)) { return gameObjectTransform; }
                Transform replacement = (Transform)Activator.CreateInstance(_type, true);
                replacement.AttachTo(this);
                replacement.TakeOver(gameObjectTransform);
                components[components.IndexOf(gameObjectTransform)] = replacement;
                gameObjectTransform = replacement;
                return replacement;
            }
            foreach (RequireComponent require in _type.GetCustomAttributes<RequireComponent>(true))
            {
                foreach (Type required in require.RequiredTypes())
                {
                    if (GetComponent(required) == null && !required.IsAbstract) { AddComponentWithoutWake(required); }
                }
            }
            Component component = (Component)Activator.CreateInstance(_type, true);
            component.AttachTo(this);
            components.Add(component);
            return component;
        }

        public Component AddComponent(Type _type)
        {
            Component component = AddComponentWithoutWake(_type);
            PlayerLoop.WakeComponent(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.isDestroyed) { return found; }
            }
            return default(T);
        }

        public Component GetComponent(Type _type)
        {
            foreach (Component c in components)
            {
                if (_type.IsInstanceOfType(c) && !c.isDestroyed) { return c; }
            }
            return null;
        }

        public bool TryGetComponent<T>(out T _component)
        {
            _component = GetComponent<T>();
            return _component != null;
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.isDestroyed).OfType<T>().ToArray();
        }

        public void GetComponents<T>(List<T> _results)
        {
            _results.Clear();
            _results.AddRange(GetComponents<T>());
        }

        public Component[] GetComponents(Type _type)
        {
            return components.Where(c => !c.isDestroyed && _type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool _includeInactive)
        {
            return GetComponentsInChildren<T>(_includeInactive).FirstOrDefault();
        }

        public Component GetComponentInChildren(Type _type)
        {
            return GetComponentsInChildren(_type, false).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool _includeInactive)
        {
            List<T> found = new List<T>();
            CollectInChildren(this, _includeInactive, found);
            return found.ToArray();
        }

        public void GetComponentsInChildren<T>(bool _includeInactive, List<T> _results)
        {
            _results.Clear();
            CollectInChildren(this, _includeInactive, _results);
        }

        public Component[] GetComponentsInChildren(Type _type, bool _includeInactive = false)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(this, _includeInactive, found);
            return found.Where(c => _type.IsInstanceOfType(c)).ToArray();
        }

        private static void CollectInChildren<T>(GameObject _go, bool _includeInactive, List<T> _found)
        {
            if (!_includeInactive && !_go.activeInHierarchy) { return; }
            if (_go.isDestroyed) { return; }
            foreach (Component c in _go.components)
            {
                if (c is T t && !c.isDestroyed) { _found.Add(t); }
            }
            for (int i = 0; i < _go.transform.childCount; i++)
            {
                CollectInChildren(_go.transform.GetChild(i).gameObject, _includeInactive, _found);
            }
        }

        public T GetComponentInParent<T>()
        {
            return GetComponentInParent<T>(false);
        }

        public T GetComponentInParent<T>(bool _includeInactive)
        {
            return GetComponentsInParent<T>(_includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInParent<T>()
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool _includeInactive)
        {
            List<T> found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!_includeInactive && !t.gameObject.activeInHierarchy) { continue; }
                found.AddRange(t.gameObject.components.Where(c => !c.isDestroyed).OfType<T>());
            }
            return found.ToArray();
        }

        // ---- Destruction ----

        internal void DestroyComponent(Component _component)
        {
            if (_component.isDestroyed) { return; }
            PlayerLoop.RetireComponent(_component);
            _component.isDestroyed = true;
            components.Remove(_component);
        }

        internal void DestroyHierarchy()
        {
            if (isDestroyed) { return; }
            List<GameObject> hierarchy = GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
            // As in Unity, every OnDisable and OnDestroy runs while the hierarchy's components can still be found.
            foreach (GameObject go in hierarchy)
            {
                foreach (Component c in go.components.ToList())
                {
                    if (!(c is Transform) && !c.isDestroyed) { PlayerLoop.RetireComponent(c); }
                }
            }
            if (transform.parent != null)
            {
                transform.SetParent(null, true);
            }
            foreach (GameObject go in hierarchy)
            {
                foreach (Component c in go.components)
                {
                    c.isDestroyed = true;
                }
                go.components.Clear();
                go.isDestroyed = true;
                allGameObjects.Remove(go);
            }
        }

        // ---- Static finders ----

        public static GameObject Find(string _name)
        {
            if (_name.Contains("/"))
            {
                string[] parts = _name.Trim('/').Split('/');
                foreach (GameObject root in AllGameObjects().Where(g => g.transform.parent == null && g.activeInHierarchy && g.name == parts[0]))
                {
                    Transform found = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (found != null && found.gameObject.activeInHierarchy) { return found.gameObject; }
                }
                return null;
            }
            return AllGameObjects().FirstOrDefault(g => g.name == _name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string _tag)
        {
            return FindGameObjectsWithTag(_tag).FirstOrDefault();
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, and null from FindWithTag, whereas
        /// Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string _tag)
        {
            return AllGameObjects().Where(g => g.gameObjectTag == _tag && g.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// No mesh or material is assigned here. A Cylinder, Plane or Quad gets a BoxCollider,
        /// whereas Unity gives the Cylinder a CapsuleCollider and the Plane and Quad a
        /// MeshCollider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType _type)
        {
            GameObject go = new GameObject(_type.ToString());
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>();
            if (_type == PrimitiveType.Sphere) { go.AddComponent<SphereCollider>(); }
            else if (_type == PrimitiveType.Capsule) { go.AddComponent<CapsuleCollider>(); }
            else { go.AddComponent<BoxCollider>(); }
            return go;
        }

        // ---- Messages ----

        public void SendMessage(string _methodName)
        {
            SendMessage(_methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string _methodName, object _value)
        {
            SendMessage(_methodName, _value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string _methodName, SendMessageOptions _options)
        {
            SendMessage(_methodName, null, _options);
        }

        public void SendMessage(string _methodName, object _value, SendMessageOptions _options)
        {
            bool received = false;
            foreach (Component c in components.ToList())
            {
                if (!(c is MonoBehaviour) || c.isDestroyed) { continue; }
                received |= PlayerLoop.CallMethod(c, _methodName, _value);
            }
            if (!received && _options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + _methodName + " has no receiver!");
            }
        }

    }
}
