// Stand-in for Unity's coroutines, yield instructions and Invoke (Unity's engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines are stepped from Run, and each one waits on the object it last yielded.
    /// </summary>
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal IEnumerator root;
        internal object waitingFor;
        internal float resumeTime;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float _seconds)
        {
            seconds = _seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float until;

        public WaitForSecondsRealtime(float _time)
        {
            waitTime = _time;
            until = Time.realtimeSinceStartup + _time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get { return Time.realtimeSinceStartup < until; }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitUntil(Func<bool> _predicate)
        {
            predicate = _predicate;
        }

        public override bool keepWaiting
        {
            get { return !predicate(); }
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitWhile(Func<bool> _predicate)
        {
            predicate = _predicate;
        }

        public override bool keepWaiting
        {
            get { return predicate(); }
        }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        public static Coroutine Start(MonoBehaviour _owner, IEnumerator _routine)
        {
            Coroutine coroutine = new Coroutine { owner = _owner, root = _routine };
            coroutine.stack.Push(_routine);
            running.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        public static void Stop(Coroutine _coroutine)
        {
            if (_coroutine != null)
            {
                _coroutine.done = true;
                running.Remove(_coroutine);
            }
        }

        public static void Stop(MonoBehaviour _owner, IEnumerator _routine)
        {
            foreach (Coroutine c in running.Where(c => c.owner == (object)_owner && c.root == _routine).ToList())
            {
                Stop(c);
            }
        }

        public static void StopAll(MonoBehaviour _owner)
        {
            foreach (Coroutine c in running.Where(c => ReferenceEquals(c.owner, _owner)).ToList())
            {
                Stop(c);
            }
        }

        /// <summary>
        /// WaitForFixedUpdate has no case here, so it falls through to true and resumes on the next
        /// Run that is not end of frame, like a null yield, whereas Unity resumes it after the
        /// physics step.
        /// </summary>
        private static bool IsReady(Coroutine _coroutine, bool _endOfFrame)
        {
            object wait = _coroutine.waitingFor;
            if (wait is WaitForEndOfFrame) { return _endOfFrame; }
            if (_endOfFrame) { return false; }
            if (wait == null) { return true; }
            if (wait is WaitForSeconds) { return Time.time >= _coroutine.resumeTime; }
            if (wait is Coroutine other) { return other.done; }
            if (wait is AsyncOperation operation) { return operation.isDone; }
            if (wait is CustomYieldInstruction custom) { return !custom.keepWaiting; }
            return true;
        }

        public static void Run(bool _endOfFrame)
        {
            foreach (Coroutine coroutine in running.ToList())
            {
                if (coroutine.done) { continue; }
                if (coroutine.owner == null || coroutine.owner.isDestroyed)
                {
                    Stop(coroutine);
                    continue;
                }
                if (IsReady(coroutine, _endOfFrame))
                {
                    Step(coroutine);
                }
            }
        }

        private static void Step(Coroutine _coroutine)
        {
            while (!_coroutine.done)
            {
                IEnumerator top = _coroutine.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    PlayerLoop.Report(e);
                    Finish(_coroutine);
                    return;
                }
                if (_coroutine.done) { return; }
                if (!moved)
                {
                    _coroutine.stack.Pop();
                    if (_coroutine.stack.Count == 0)
                    {
                        Finish(_coroutine);
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    _coroutine.stack.Push(nested);
                    continue;
                }
                _coroutine.waitingFor = current;
                if (current is WaitForSeconds seconds)
                {
                    _coroutine.resumeTime = Time.time + seconds.seconds;
                }
                return;
            }
        }

        private static void Finish(Coroutine _coroutine)
        {
            _coroutine.done = true;
            running.Remove(_coroutine);
        }
    }

    internal static class Invokes
    {
        private class Entry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        private static readonly List<Entry> entries = new List<Entry>();

        public static void Add(MonoBehaviour _owner, string _method, float _time, float _repeat)
        {
            entries.Add(new Entry { owner = _owner, method = _method, time = Time.time + _time, repeat = _repeat });
        }

        public static void Cancel(MonoBehaviour _owner, string _method)
        {
            entries.RemoveAll(e => ReferenceEquals(e.owner, _owner) && (_method == null || e.method == _method));
        }

        public static bool IsInvoking(MonoBehaviour _owner, string _method)
        {
            return entries.Any(e => ReferenceEquals(e.owner, _owner) && (_method == null || e.method == _method));
        }

        public static void Run()
        {
            foreach (Entry entry in entries.OrderBy(e => e.time).ToList())
            {
                if (!entries.Contains(entry) || entry.time > Time.time) { continue; }
                if (entry.owner == null || entry.owner.isDestroyed)
                {
                    entries.Remove(entry);
                    continue;
                }
                // A repeat rate of zero or less makes InvokeRepeating fire only once here, whereas
                // Unity rejects such a rate with an error.
                if (entry.repeat > 0f)
                {
                    entry.time += entry.repeat;
                }
                else
                {
                    entries.Remove(entry);
                }
                PlayerLoop.CallMethod(entry.owner, entry.method, null);
            }
        }
    }
}
