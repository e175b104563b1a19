using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SpaceCraft.Host
{
    /// <summary>
    /// Builds objects as a saved scene or prefab holds them: components with their serialized fields set, lists and
    /// strings never null, and the UI objects a field points to as children named after the field.
    /// </summary>
    public static class SceneBuilder
    {
        private const BindingFlags instanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<string, Func<GameObject>> prefabMakers = new Dictionary<string, Func<GameObject>>();
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static readonly List<(Component owner, FieldInfo field, Component child)> wiredChildren = new List<(Component, FieldInfo, Component)>();

        public static GameObject Go(string _name, GameObject _parent = null)
        {
            bool ui = _parent != null && _parent.transform is RectTransform;
            GameObject go = ui ? new GameObject(_name, typeof(RectTransform)) : new GameObject(_name);
            if (_parent != null)
            {
                go.transform.SetParent(_parent.transform, false);
            }
            return go;
        }

        /// <summary>A UI object with no parent, as a UI prefab's root is.</summary>
        public static GameObject UiRoot(string _name)
        {
            return new GameObject(_name, typeof(RectTransform));
        }

        /// <summary>A UI root: a canvas whose children are UI objects.</summary>
        public static GameObject Canvas(string _name, GameObject _parent = null)
        {
            GameObject go = new GameObject(_name, typeof(RectTransform));
            if (_parent != null)
            {
                go.transform.SetParent(_parent.transform, false);
            }
            go.AddComponent<Canvas>();
            return go;
        }

        /// <summary>Adds a component and fills its serialized fields that nothing set.</summary>
        public static T Add<T>(GameObject _go) where T : Component
        {
            T component = _go.GetComponent<T>() ?? _go.AddComponent<T>();
            Wire(component);
            return component;
        }

        public static T Make<T>(string _name, GameObject _parent = null) where T : Component
        {
            return Add<T>(Go(_name, _parent));
        }

        public static void Set(object _target, string _field, object _value)
        {
            FieldInfo field = FindField(_target.GetType(), _field);
            if (field == null)
            {
                throw new ArgumentException(_target.GetType().Name + " has no field " + _field);
            }
            field.SetValue(_target, _value);
        }

        public static T Get<T>(object _target, string _field)
        {
            return (T)FindField(_target.GetType(), _field).GetValue(_target);
        }

        private static FieldInfo FindField(Type _type, string _field)
        {
            for (Type t = _type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(_field, instanceFields | BindingFlags.DeclaredOnly);
                if (field != null) { return field; }
            }
            return null;
        }

        /// <summary>A button named _name under _parent whose click calls _action, as a scene's persistent listener.</summary>
        public static Button Button(string _name, GameObject _parent, UnityAction _action)
        {
            Button button = Add<Button>(Go(_name, _parent));
            Add<TextMeshProUGUI>(Go("Label", button.gameObject)).text = _name;
            if (_action != null)
            {
                button.onClick.AddPersistentListener(_action);
            }
            return button;
        }

        // ---- Prefabs ----

        /// <summary>Names the prefab that a GameObject field of that name points to in the scenes.</summary>
        public static void PrefabForField(string _fieldName, Func<GameObject> _make)
        {
            prefabMakers[_fieldName] = _make;
        }

        /// <summary>A prefab asset built once: it never wakes, and Instantiate makes live copies of it.</summary>
        public static GameObject Prefab(string _key, Func<GameObject> _make)
        {
            if (prefabs.TryGetValue(_key, out GameObject prefab) && prefab != null)
            {
                return prefab;
            }
            int firstWired = wiredChildren.Count;
            using (PlayerLoop.DeferWake())
            {
                prefab = _make();
            }
            DropUnsetChildren(firstWired);
            PlayerLoop.MakeAsset(prefab);
            prefabs[_key] = prefab;
            return prefab;
        }

        /// <summary>A scene's build, after which the children that Wire made for fields the build then set itself are gone.</summary>
        public static Action Scene(Action _build)
        {
            return () =>
            {
                int firstWired = wiredChildren.Count;
                _build();
                DropUnsetChildren(firstWired);
            };
        }

        /// <summary>Destroys the children made by Wire since _first whose field now points elsewhere: a saved scene never held them.</summary>
        private static void DropUnsetChildren(int _first)
        {
            foreach ((Component owner, FieldInfo field, Component child) in wiredChildren.Skip(_first))
            {
                object value = field.GetValue(owner);
                if (value != (object)child && value != (object)child.gameObject)
                {
                    UnityEngine.Object.DestroyImmediate(child.gameObject);
                }
            }
            wiredChildren.RemoveRange(_first, wiredChildren.Count - _first);
        }

        // ---- Serialized fields ----

        /// <summary>
        /// Gives the serialized fields of a game component what Unity's loading gives them: empty lists and strings,
        /// new serializable objects, and for each UI object or game component a field points to, a child named after
        /// the field (a prefab for the fields named in PrefabForField).
        /// </summary>
        public static void Wire(Component _component)
        {
            Wire(_component, 0);
        }

        private static void Wire(Component _component, int _depth)
        {
            Type type = _component.GetType();
            if (type.Assembly != typeof(GameConfig).Assembly) { return; }
            for (Type t = type; t != null && t.Assembly == type.Assembly; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(instanceFields | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(field)) { continue; }
                    object value = field.GetValue(_component);
                    if (value is UnityEngine.Object unityObject ? unityObject : value != null) { continue; }
                    object made = MakeValue(field, _component, _depth);
                    Component child = made is GameObject go ? go.transform : made as Component;
                    if (child != null && child.transform.parent == _component.transform)
                    {
                        wiredChildren.Add((_component, field, child));
                    }
                    if (made != null)
                    {
                        field.SetValue(_component, made);
                    }
                }
            }
        }

        private static bool IsSerialized(FieldInfo _field)
        {
            if (_field.IsStatic || _field.IsInitOnly || _field.IsNotSerialized) { return false; }
            if (typeof(Delegate).IsAssignableFrom(_field.FieldType)) { return false; }
            return _field.IsPublic || _field.GetCustomAttribute<SerializeField>() != null;
        }

        private static object MakeValue(FieldInfo _field, Component _owner, int _depth)
        {
            Type type = _field.FieldType;
            if (type == typeof(string)) { return ""; }
            if (type.IsArray) { return Array.CreateInstance(type.GetElementType(), 0); }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) { return Activator.CreateInstance(type); }
            if (!typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                bool serializable = type.IsClass && !type.IsAbstract && (type.IsSerializable || typeof(UnityEventBase).IsAssignableFrom(type));
                return serializable && type.GetConstructor(Type.EmptyTypes) != null && !typeof(IDictionary).IsAssignableFrom(type) ? Activator.CreateInstance(type) : null;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type)) { return null; }
            if (type == typeof(GameObject))
            {
                if (prefabMakers.TryGetValue(_field.Name, out Func<GameObject> make))
                {
                    return Prefab(_field.Name, make);
                }
                return Go(_field.Name, _owner.gameObject);
            }
            if (type == typeof(Transform))
            {
                return Go(_field.Name, _owner.gameObject).transform;
            }
            if (typeof(Component).IsAssignableFrom(type) && _depth < 4)
            {
                Type concrete = type == typeof(Collider) ? typeof(BoxCollider) : type;
                if (concrete.IsAbstract) { return null; }
                GameObject child = typeof(RectTransform).IsAssignableFrom(concrete) || IsUi(concrete)
                    ? new GameObject(_field.Name, typeof(RectTransform))
                    : new GameObject(_field.Name);
                child.transform.SetParent(_owner.transform, false);
                if (concrete == typeof(RectTransform)) { return child.transform; }
                Component component = child.AddComponent(concrete);
                Wire(component, _depth + 1);
                return component;
            }
            if (!typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(UnityEngine.Object))
            {
                return Resources.Load("Art/" + _field.Name, type);
            }
            return null;
        }

        private static bool IsUi(Type _type)
        {
            return _type.Namespace == "UnityEngine.UI" || _type.Namespace == "TMPro" || _type == typeof(Canvas);
        }
    }
}
