// Stand-in for UnityEngine.Events (Unity's engine is not available here): UnityAction delegates and UnityEvent
// with runtime listeners (AddListener, not copied by Instantiate) and persistent listeners (what a scene wires in the
// editor: copied by Instantiate, their target remapped to the copy).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 _arg0);

    public delegate void UnityAction<T0, T1>(T0 _arg0, T1 _arg1);

    public delegate void UnityAction<T0, T1, T2>(T0 _arg0, T1 _arg1, T2 _arg2);

    public delegate void UnityAction<T0, T1, T2, T3>(T0 _arg0, T1 _arg1, T2 _arg2, T3 _arg3);

    /// <summary>
    /// A call wired as a scene wires it: a method of a target object, called with the event's arguments
    /// (dynamic) or with one argument fixed at wiring time (static). Instantiate copies it with its target (and an
    /// object argument) pointing to the copies.
    /// </summary>
    [Serializable]
    internal class PersistentCall
    {
        public Object target;
        public MethodInfo method;
        public bool dynamic;
        public object argument;

        public PersistentCall()
        {
        }

        public void Invoke(object[] _eventArguments)
        {
            if (!target || method == null) { return; }
            object[] args;
            int count = method.GetParameters().Length;
            if (count == 0)
            {
                args = null;
            }
            else if (dynamic)
            {
                args = _eventArguments;
            }
            else
            {
                args = new[] { argument };
            }
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
            }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        /// <summary>Holds the runtime listeners; it remembers its event, so a copy made by Instantiate starts with none.</summary>
        private sealed class RuntimeCalls
        {
            public readonly UnityEventBase owner;
            public readonly List<Delegate> calls = new List<Delegate>();

            public RuntimeCalls(UnityEventBase _owner)
            {
                owner = _owner;
            }
        }

        private List<PersistentCall> persistentCalls = new List<PersistentCall>();
        private RuntimeCalls runtimeCalls;

        private List<Delegate> GetRuntimeCalls()
        {
            if (runtimeCalls == null || !ReferenceEquals(runtimeCalls.owner, this))
            {
                runtimeCalls = new RuntimeCalls(this);
            }
            return runtimeCalls.calls;
        }

        protected void AddCall(Delegate _call)
        {
            if (_call == null) { return; }
            GetRuntimeCalls().Add(_call);
        }

        protected void RemoveCall(Delegate _call)
        {
            if (_call == null) { return; }
            List<Delegate> calls = GetRuntimeCalls();
            int index = calls.FindIndex(c => c.Equals(_call));
            if (index >= 0) { calls.RemoveAt(index); }
        }

        /// <summary>Removes the runtime listeners (AddListener); the persistent ones stay, as in Unity.</summary>
        public void RemoveAllListeners()
        {
            GetRuntimeCalls().Clear();
        }

        /// <summary>
        /// Wires a parameterless method of a UnityEngine.Object as a scene would (a persistent listener): Instantiate
        /// copies it, calling the copy's method.
        /// </summary>
        public void AddPersistentListener(UnityAction _call)
        {
            AddPersistent(_call, false, null);
        }

        /// <summary>Wires a method of a UnityEngine.Object with an argument fixed now, as a scene would.</summary>
        public void AddPersistentListener<TArg>(UnityAction<TArg> _call, TArg _argument)
        {
            AddPersistent(_call, false, _argument);
        }

        protected void AddPersistent(Delegate _call, bool _dynamic, object _argument)
        {
            if (_call == null) { throw new ArgumentNullException(nameof(_call)); }
            if (!(_call.Target is Object target) || _call.Method.IsStatic)
            {
                throw new ArgumentException("A persistent listener must be a method of a UnityEngine.Object: " + _call.Method.Name);
            }
            PersistentCall call = new PersistentCall();
            call.target = target;
            call.method = _call.Method;
            call.dynamic = _dynamic;
            call.argument = _argument;
            persistentCalls.Add(call);
        }

        /// <summary>Calls the persistent listeners, then the runtime ones, over a snapshot taken now.</summary>
        protected void InvokeCalls(object[] _arguments, Action<Delegate> _invokeRuntime)
        {
            List<PersistentCall> persistent = new List<PersistentCall>(persistentCalls);
            List<Delegate> runtime = new List<Delegate>(GetRuntimeCalls());
            foreach (PersistentCall call in persistent)
            {
                call.Invoke(_arguments);
            }
            foreach (Delegate call in runtime)
            {
                if (call.Target is Object owner && !owner) { continue; }
                _invokeRuntime(call);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent()
        {
        }

        public void AddListener(UnityAction _call)
        {
            AddCall(_call);
        }

        public void RemoveListener(UnityAction _call)
        {
            RemoveCall(_call);
        }

        public void Invoke()
        {
            InvokeCalls(Array.Empty<object>(), c => ((UnityAction)c)());
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public UnityEvent()
        {
        }

        public void AddListener(UnityAction<T0> _call)
        {
            AddCall(_call);
        }

        public void RemoveListener(UnityAction<T0> _call)
        {
            RemoveCall(_call);
        }

        /// <summary>Wires a method taking the event's argument, as a scene's dynamic listener.</summary>
        public void AddPersistentListener(UnityAction<T0> _call)
        {
            AddPersistent(_call, true, null);
        }

        public void Invoke(T0 _arg0)
        {
            InvokeCalls(new object[] { _arg0 }, c => ((UnityAction<T0>)c)(_arg0));
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public UnityEvent()
        {
        }

        public void AddListener(UnityAction<T0, T1> _call)
        {
            AddCall(_call);
        }

        public void RemoveListener(UnityAction<T0, T1> _call)
        {
            RemoveCall(_call);
        }

        public void AddPersistentListener(UnityAction<T0, T1> _call)
        {
            AddPersistent(_call, true, null);
        }

        public void Invoke(T0 _arg0, T1 _arg1)
        {
            InvokeCalls(new object[] { _arg0, _arg1 }, c => ((UnityAction<T0, T1>)c)(_arg0, _arg1));
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public UnityEvent()
        {
        }

        public void AddListener(UnityAction<T0, T1, T2> _call)
        {
            AddCall(_call);
        }

        public void RemoveListener(UnityAction<T0, T1, T2> _call)
        {
            RemoveCall(_call);
        }

        public void AddPersistentListener(UnityAction<T0, T1, T2> _call)
        {
            AddPersistent(_call, true, null);
        }

        public void Invoke(T0 _arg0, T1 _arg1, T2 _arg2)
        {
            InvokeCalls(new object[] { _arg0, _arg1, _arg2 }, c => ((UnityAction<T0, T1, T2>)c)(_arg0, _arg1, _arg2));
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        public UnityEvent()
        {
        }

        public void AddListener(UnityAction<T0, T1, T2, T3> _call)
        {
            AddCall(_call);
        }

        public void RemoveListener(UnityAction<T0, T1, T2, T3> _call)
        {
            RemoveCall(_call);
        }

        public void AddPersistentListener(UnityAction<T0, T1, T2, T3> _call)
        {
            AddPersistent(_call, true, null);
        }

        public void Invoke(T0 _arg0, T1 _arg1, T2 _arg2, T3 _arg3)
        {
            InvokeCalls(new object[] { _arg0, _arg1, _arg2, _arg3 }, c => ((UnityAction<T0, T1, T2, T3>)c)(_arg0, _arg1, _arg2, _arg3));
        }
    }
}
