// Stand-in for Unity's player loop (Unity's engine is not available here): calls the scripts' lifecycle
// methods by name as Unity does (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy,
// OnApplicationQuit), runs coroutines and Invoke, and destroys objects at the end of the frame.
// The host calls Tick once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private class State
        {
            public bool awoken;
            public bool enabledCalled;
            public bool started;
        }

        private static readonly Dictionary<Component, State> states = new Dictionary<Component, State>(ReferenceEqualityComparer.Instance);
        /// <summary>
        /// Scripts run in the order they were first woken here, whereas Unity orders them by its
        /// script execution order settings and the DefaultExecutionOrder attribute.
        /// </summary>
        private static readonly List<Component> ordered = new List<Component>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<KeyValuePair<Object, float>> scheduledDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        private static int deferDepth;
        private static float fixedAccumulator;

        /// <summary>Raised when a script's lifecycle method throws; the loop goes on as Unity's does.</summary>
        public static event Action<Exception> onException;

        private class DeferScope : IDisposable
        {
            public void Dispose()
            {
                deferDepth--;
            }
        }

        /// <summary>While the returned scope is open, new components are not woken: fields are set first, as a scene or prefab would.</summary>
        public static IDisposable DeferWake()
        {
            deferDepth++;
            return new DeferScope();
        }

        /// <summary>
        /// Makes a hierarchy a prefab asset, as a prefab file is in Unity: it never wakes, no Find sees it, no scene
        /// load destroys it, and Instantiate makes live copies of it.
        /// </summary>
        public static void MakeAsset(GameObject _root)
        {
            _root.transform.SetParent(null, false);
            _root.isAsset = true;
        }

        private static State GetState(Component _component)
        {
            if (!states.TryGetValue(_component, out State state))
            {
                state = new State();
                states[_component] = state;
                ordered.Add(_component);
            }
            return state;
        }

        // ---- Method calls by name ----

        internal static MethodInfo FindMethod(Type _type, string _name, int _parameterCount)
        {
            (Type, string, int) key = (_type, _name, _parameterCount);
            if (methodCache.TryGetValue(key, out MethodInfo cached)) { return cached; }
            MethodInfo found = null;
            for (Type t = _type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == _name && m.GetParameters().Length == _parameterCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methodCache[key] = found;
            return found;
        }

        internal static bool CallMethod(Component _component, string _name, object _value)
        {
            MethodInfo method = _value != null ? FindMethod(_component.GetType(), _name, 1) : null;
            object[] args = null;
            if (method != null)
            {
                args = new[] { _value };
            }
            else
            {
                method = FindMethod(_component.GetType(), _name, 0);
                if (method == null)
                {
                    method = FindMethod(_component.GetType(), _name, 1);
                    if (method == null) { return false; }
                    args = new object[] { null };
                }
            }
            Invoke(_component, method, args);
            return true;
        }

        private static void Invoke(Component _component, MethodInfo _method, object[] _args)
        {
            try
            {
                object result = _method.Invoke(_component, _args);
                // Here, any lifecycle or sent method that returns an enumerator is started as a
                // coroutine. Unity accepts this for Start and some messages, but not for Update,
                // for example.
                if (result is IEnumerator routine && _component is MonoBehaviour behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    Coroutines.Start(behaviour, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
        }

        internal static void Report(Exception _exception)
        {
            Debug.LogException(_exception);
            onException?.Invoke(_exception);
        }

        internal static void CallAssetMethod(ScriptableObject _asset, string _name)
        {
            MethodInfo method = FindMethod(_asset.GetType(), _name, 0);
            if (method == null) { return; }
            try
            {
                method.Invoke(_asset, null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
        }

        private static void Call(Component _component, string _name)
        {
            MethodInfo method = FindMethod(_component.GetType(), _name, 0);
            if (method != null)
            {
                Invoke(_component, method, null);
            }
        }

        // ---- Activation ----

        internal static void WakeComponent(Component _component)
        {
            if (deferDepth > 0 || !_component.gameObject.activeInHierarchy) { return; }
            Wake(_component);
        }

        private static void Wake(Component _component)
        {
            if (_component.isDestroyed || !_component.gameObject.activeInHierarchy) { return; }
            State state = GetState(_component);
            if (!state.awoken)
            {
                state.awoken = true;
                Call(_component, "Awake");
            }
            if (_component.isDestroyed || !_component.gameObject.activeInHierarchy) { return; }
            if (!state.enabledCalled && (!(_component is Behaviour b) || b.enabled))
            {
                state.enabledCalled = true;
                Call(_component, "OnEnable");
            }
        }

        /// <summary>Wakes the active objects of a hierarchy: Awake then OnEnable on each component not yet woken.</summary>
        public static void WakeHierarchy(GameObject _root)
        {
            if (deferDepth > 0 || !_root.activeInHierarchy) { return; }
            foreach (GameObject go in Preorder(_root))
            {
                if (!go.activeInHierarchy) { continue; }
                foreach (Component c in go.GetComponentsInternal().ToList())
                {
                    Wake(c);
                }
            }
        }

        internal static void SleepHierarchy(GameObject _root)
        {
            foreach (GameObject go in Preorder(_root))
            {
                foreach (Component c in go.GetComponentsInternal().ToList())
                {
                    if (states.TryGetValue(c, out State state) && state.enabledCalled)
                    {
                        state.enabledCalled = false;
                        Call(c, "OnDisable");
                    }
                    if (c is MonoBehaviour mb) { Coroutines.StopAll(mb); }
                }
            }
        }

        private static List<GameObject> Preorder(GameObject _root)
        {
            List<GameObject> list = new List<GameObject>();
            Stack<Transform> stack = new Stack<Transform>();
            stack.Push(_root.transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                list.Add(t.gameObject);
                for (int i = t.childCount - 1; i >= 0; i--) { stack.Push(t.GetChild(i)); }
            }
            return list;
        }

        internal static void EnabledChanged(Behaviour _behaviour)
        {
            if (deferDepth > 0 || _behaviour.gameObject == null || !_behaviour.gameObject.activeInHierarchy) { return; }
            State state = GetState(_behaviour);
            if (!state.awoken) { Wake(_behaviour); return; }
            if (_behaviour.enabled && !state.enabledCalled)
            {
                state.enabledCalled = true;
                Call(_behaviour, "OnEnable");
            }
            else if (!_behaviour.enabled && state.enabledCalled)
            {
                state.enabledCalled = false;
                Call(_behaviour, "OnDisable");
            }
        }

        internal static void RetireComponent(Component _component)
        {
            if (states.TryGetValue(_component, out State state))
            {
                if (state.enabledCalled)
                {
                    state.enabledCalled = false;
                    Call(_component, "OnDisable");
                }
                if (state.awoken)
                {
                    Call(_component, "OnDestroy");
                }
                states.Remove(_component);
            }
            if (_component is MonoBehaviour mb)
            {
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
            }
        }

        // ---- Destruction ----

        internal static void QueueDestroy(Object _obj)
        {
            destroyQueue.Add(_obj);
        }

        internal static void ScheduleDestroy(Object _obj, float _delay)
        {
            scheduledDestroys.Add(new KeyValuePair<Object, float>(_obj, Time.time + _delay));
        }

        private static void ProcessDestroys()
        {
            for (int i = scheduledDestroys.Count - 1; i >= 0; i--)
            {
                if (scheduledDestroys[i].Value <= Time.time)
                {
                    Object obj = scheduledDestroys[i].Key;
                    scheduledDestroys.RemoveAt(i);
                    Object.Destroy(obj);
                }
            }
            while (destroyQueue.Count > 0)
            {
                List<Object> batch = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object obj in batch)
                {
                    Object.DestroyNow(obj);
                }
            }
        }

        // ---- The frame ----

        private static List<Component> Live()
        {
            ordered.RemoveAll(c => c.isDestroyed || !states.ContainsKey(c));
            return ordered.ToList();
        }

        private static bool Runs(Component _component)
        {
            // A component or object destroyed earlier in the frame gets no more calls before it goes.
            if (_component.isDestroyed || _component.isPendingDestroy || _component.gameObject.isPendingDestroy) { return false; }
            return _component.gameObject.activeInHierarchy && (!(_component is Behaviour b) || b.enabled);
        }

        /// <summary>Runs one frame of <paramref name="_deltaTime"/> seconds of real time.</summary>
        public static void Tick(float _deltaTime)
        {
            SceneManager.ProcessPendingLoads();
            Time.Advance(_deltaTime);
            StartPending();
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                CallOnStarted("FixedUpdate");
                Physics.UpdateTriggers();
            }
            CallOnStarted("Update");
            Invokes.Run();
            Coroutines.Run(false);
            CallOnStarted("LateUpdate");
            Coroutines.Run(true);
            ProcessDestroys();
        }

        /// <summary>
        /// Calls Start on the woken scripts that have not started. The frame begins with it; the host also calls it before
        /// a click, as Unity runs Start before the frame's input is handled.
        /// </summary>
        public static void StartPending()
        {
            foreach (Component c in Live())
            {
                State state = states.TryGetValue(c, out State s) ? s : null;
                if (state != null && state.awoken && !state.started && Runs(c))
                {
                    state.started = true;
                    Call(c, "Start");
                }
            }
        }

        private static void CallOnStarted(string _name)
        {
            foreach (Component c in Live())
            {
                if (states.TryGetValue(c, out State state) && state.started && Runs(c))
                {
                    Call(c, _name);
                }
            }
        }

        /// <summary>Sends OnApplicationQuit to every script, as Unity does when the application quits.</summary>
        public static void Quit()
        {
            foreach (Component c in Live())
            {
                Call(c, "OnApplicationQuit");
            }
        }

        /// <summary>Destroys every object of a scene now, as unloading it does.</summary>
        internal static void DestroyScene(Scene _scene)
        {
            foreach (GameObject root in _scene.GetRootGameObjects())
            {
                root.isPendingDestroy = true;
                Object.DestroyNow(root);
            }
        }
    }
}
