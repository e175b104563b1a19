// Stand-in for UnityEngine.Object (Unity's engine is not available here): object lifetime, Unity's null,
// Destroy at the end of the frame, Instantiate copying a hierarchy, DontDestroyOnLoad and the Find methods.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }

    public enum FindObjectsInactive
    {
        Exclude = 0,
        Include = 1
    }

    public class Object
    {
        private static int nextInstanceId = 1;
        private readonly int instanceId;
        private string objectName;
        internal bool isDestroyed;
        internal bool isPendingDestroy;

        public Object()
        {
            instanceId = nextInstanceId++;
        }

        public string name
        {
            get { return objectName ?? ""; }
            set { objectName = value; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object _other)
        {
            if (_other is Object other) { return this == other; }
            if (_other == null) { return isDestroyed; }
            return false;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public static bool operator ==(Object _a, Object _b)
        {
            bool aNull = ReferenceEquals(_a, null) || _a.isDestroyed;
            bool bNull = ReferenceEquals(_b, null) || _b.isDestroyed;
            if (aNull || bNull) { return aNull && bNull; }
            return ReferenceEquals(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b)
        {
            return !(_a == _b);
        }

        public static implicit operator bool(Object _exists)
        {
            return !ReferenceEquals(_exists, null) && !_exists.isDestroyed;
        }

        // ---- Destroy ----

        public static void Destroy(Object _obj)
        {
            Destroy(_obj, 0f);
        }

        public static void Destroy(Object _obj, float _t)
        {
            if (!_obj || _obj.isPendingDestroy) { return; }
            if (_t > 0f)
            {
                PlayerLoop.ScheduleDestroy(_obj, _t);
                return;
            }
            _obj.isPendingDestroy = true;
            PlayerLoop.QueueDestroy(_obj);
        }

        public static void DestroyImmediate(Object _obj)
        {
            if (!_obj) { return; }
            _obj.isPendingDestroy = true;
            DestroyNow(_obj);
        }

        public static void DestroyImmediate(Object _obj, bool _allowDestroyingAssets)
        {
            // The flag is ignored in this stub, so an asset is destroyed like any other object;
            // Unity refuses to destroy an asset unless the flag is true.
            DestroyImmediate(_obj);
        }

        internal static void DestroyNow(Object _obj)
        {
            if (_obj.isDestroyed) { return; }
            if (_obj is GameObject go)
            {
                go.DestroyHierarchy();
            }
            else if (_obj is Transform t)
            {
                t.gameObject.DestroyHierarchy();
            }
            else if (_obj is Component c)
            {
                c.gameObject.DestroyComponent(c);
            }
            else
            {
                _obj.isDestroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object _target)
        {
            GameObject go = _target as GameObject ?? (_target as Component)?.gameObject;
            if (go == null) { return; }
            // This stub moves the root of a child object's hierarchy into the scene that survives
            // loads, whereas Unity acts only on a root object or a component on one and just warns
            // for a child.
            go.transform.root.gameObject.SetScene(SceneManager.dontDestroyOnLoadScene);
        }

        // ---- Find ----

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T FindObjectOfType<T>(bool _includeInactive) where T : Object
        {
            return FindObjectsOfType<T>(_includeInactive).FirstOrDefault();
        }

        public static T FindAnyObjectByType<T>() where T : Object
        {
            return FindObjectOfType<T>(false);
        }

        public static T FindAnyObjectByType<T>(FindObjectsInactive _findObjectsInactive) where T : Object
        {
            return FindObjectOfType<T>(_findObjectsInactive == FindObjectsInactive.Include);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>(false);
        }

        public static T[] FindObjectsOfType<T>(bool _includeInactive) where T : Object
        {
            return FindObjectsOfType(typeof(T), _includeInactive).Cast<T>().ToArray();
        }

        public static Object FindObjectOfType(Type _type)
        {
            return FindObjectsOfType(_type).FirstOrDefault();
        }

        public static Object[] FindObjectsOfType(Type _type)
        {
            return FindObjectsOfType(_type, false);
        }

        public static Object[] FindObjectsOfType(Type _type, bool _includeInactive)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.AllGameObjects())
            {
                if (!_includeInactive && !go.activeInHierarchy) { continue; }
                // In this stub, a matching GameObject skips its own components. A search for a
                // base type such as Object therefore returns the GameObjects but none of their
                // components, whereas Unity returns both.
                if (_type.IsInstanceOfType(go)) { found.Add(go); continue; }
                foreach (Component c in go.GetComponentsInternal())
                {
                    if (_type.IsInstanceOfType(c)) { found.Add(c); }
                }
            }
            return found.ToArray();
        }

        // ---- Instantiate ----

        public static T Instantiate<T>(T _original) where T : Object
        {
            return (T)Clone(_original, null, false, null, null);
        }

        public static T Instantiate<T>(T _original, Transform _parent) where T : Object
        {
            return (T)Clone(_original, _parent, false, null, null);
        }

        public static T Instantiate<T>(T _original, Transform _parent, bool _instantiateInWorldSpace) where T : Object
        {
            return (T)Clone(_original, _parent, _instantiateInWorldSpace, null, null);
        }

        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation) where T : Object
        {
            return (T)Clone(_original, null, true, _position, _rotation);
        }

        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation, Transform _parent) where T : Object
        {
            return (T)Clone(_original, _parent, true, _position, _rotation);
        }

        public static Object Instantiate(Object _original)
        {
            return Clone(_original, null, false, null, null);
        }

        private static Object Clone(Object _original, Transform _parent, bool _worldSpace, Vector3? _position, Quaternion? _rotation)
        {
            if (!_original) { throw new ArgumentException("The Object you want to instantiate is null."); }
            if (_original is ScriptableObject so)
            {
                // This stub copies the fields shallowly, so lists, arrays and nested class
                // instances are shared with the original. Unity copies serialized fields through
                // serialization, so its clone gets its own.
                ScriptableObject copy = (ScriptableObject)ObjectCopier.ShallowCopy(so);
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = _original as GameObject ?? ((Component)_original).gameObject;
            GameObject clone;
            using (PlayerLoop.DeferWake())
            {
                clone = ObjectCopier.CopyHierarchy(source);
                clone.name = source.name + "(Clone)";
                if (_parent != null)
                {
                    clone.transform.SetParent(_parent, false);
                }
                if (_position.HasValue)
                {
                    clone.transform.position = _position.Value;
                    clone.transform.rotation = _rotation.Value;
                }
                else if (_parent == null || _worldSpace)
                {
                    clone.transform.position = source.transform.position;
                    clone.transform.rotation = source.transform.rotation;
                }
            }
            PlayerLoop.WakeHierarchy(clone);
            if (_original is GameObject) { return clone; }
            int index = source.GetComponentsInternal().IndexOf((Component)_original);
            return clone.GetComponentsInternal()[index];
        }
    }

    /// <summary>Copies a hierarchy with its components' fields, references inside it pointing to the copies.</summary>
    internal static class ObjectCopier
    {
        public static Object ShallowCopy(Object _source)
        {
            Object copy = (Object)Activator.CreateInstance(_source.GetType(), true);
            foreach (FieldInfo field in AllFields(_source.GetType()))
            {
                if (field.DeclaringType == typeof(Object)) { continue; }
                field.SetValue(copy, field.GetValue(_source));
            }
            return copy;
        }

        public static GameObject CopyHierarchy(GameObject _source)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CreateCopies(_source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component sourceComponent && !(pair.Key is Transform))
                {
                    CopyFields(sourceComponent, (Component)pair.Value, map);
                }
                else if (pair.Key is Transform sourceTransform)
                {
                    ((Transform)pair.Value).CopyValuesFrom(sourceTransform);
                    if (sourceTransform.GetType() != typeof(Transform))
                    {
                        CopyFields(sourceTransform, (Component)pair.Value, map);
                    }
                }
            }
            return copy;
        }

        private static GameObject CreateCopies(GameObject _source, Transform _parent, Dictionary<Object, Object> _map)
        {
            GameObject copy = new GameObject(_source.name, _source.transform.GetType() == typeof(Transform) ? Type.EmptyTypes : new[] { _source.transform.GetType() });
            copy.tag = _source.tag;
            copy.layer = _source.layer;
            copy.isStatic = _source.isStatic;
            copy.SetActiveWithoutNotify(_source.activeSelf);
            _map[_source] = copy;
            _map[_source.transform] = copy.transform;
            if (_parent != null)
            {
                copy.transform.SetParent(_parent, false);
            }
            foreach (Component component in _source.GetComponentsInternal())
            {
                if (component is Transform) { continue; }
                Component componentCopy = copy.AddComponentWithoutWake(component.GetType());
                _map[component] = componentCopy;
            }
            for (int i = 0; i < _source.transform.childCount; i++)
            {
                CreateCopies(_source.transform.GetChild(i).gameObject, copy.transform, _map);
            }
            return copy;
        }

        private static void CopyFields(Component _source, Component _target, Dictionary<Object, Object> _map)
        {
            if (_source is Behaviour sourceBehaviour)
            {
                ((Behaviour)_target).SetEnabledWithoutNotify(sourceBehaviour.enabled);
            }
            foreach (FieldInfo field in AllFields(_source.GetType()))
            {
                if (field.DeclaringType == typeof(Object) || field.DeclaringType == typeof(Component)
                    || field.DeclaringType == typeof(Behaviour) || field.DeclaringType == typeof(MonoBehaviour)
                    || field.DeclaringType == typeof(Transform))
                {
                    continue;
                }
                bool serialized = !field.IsNotSerialized && (field.IsPublic || field.GetCustomAttribute<SerializeField>() != null);
                if (!serialized && !IsEngineType(field.DeclaringType))
                {
                    continue;
                }
                field.SetValue(_target, CopyValue(field.GetValue(_source), _map, 0));
            }
        }

        private static bool IsEngineType(Type _type)
        {
            return _type.Assembly == typeof(Object).Assembly;
        }

        private static object CopyValue(object _value, Dictionary<Object, Object> _map, int _depth)
        {
            // This stub keeps a null as null and shares the value unchanged past 16 levels. Unity
            // instead fills a null field of a serializable class type with a new instance and
            // stops serializing at a depth of 10.
            if (_value == null || _depth > 16) { return _value; }
            if (_value is Object obj)
            {
                return _map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }
            Type type = _value.GetType();
            // Delegates are shared with the clone here. Unity does not serialize them, so its
            // clone keeps whatever its own constructor and field initializers give.
            if (type.IsPrimitive || type.IsEnum || _value is string || _value is Delegate) { return _value; }
            if (type.IsArray)
            {
                Array source = (Array)_value;
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    copy.SetValue(CopyValue(source.GetValue(i), _map, _depth + 1), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList source = (IList)_value;
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in source)
                {
                    copy.Add(CopyValue(item, _map, _depth + 1));
                }
                return copy;
            }
            if (type.IsValueType) { return _value; }
            if (type.IsSerializable && !typeof(IEnumerable).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(type);
                foreach (FieldInfo field in AllFields(type))
                {
                    field.SetValue(copy, CopyValue(field.GetValue(_value), _map, _depth + 1));
                }
                return copy;
            }
            // Other reference types, dictionaries among them, are shared with the clone in this
            // stub. Unity does not serialize them, so its clone keeps its initializer values
            // instead.
            return _value;
        }

        internal static IEnumerable<FieldInfo> AllFields(Type _type)
        {
            for (Type t = _type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly && field.DeclaringType == typeof(Object)) { continue; }
                    yield return field;
                }
            }
        }
    }
}
