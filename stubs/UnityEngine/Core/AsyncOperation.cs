// Stand-in for UnityEngine.AsyncOperation (Unity's engine is not available here): done when the player loop
// has carried out the load, then raises completed.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Progress reads a fixed 0.9 until done and 1 after, whereas Unity reports the real loading
    /// progress as it goes.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> completedHandlers;

        public bool isDone { get; private set; }

        public float progress
        {
            get { return isDone ? 1f : 0.9f; }
        }

        public bool allowSceneActivation { get; set; } = true;

        public int priority { get; set; }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone) { value(this); }
                else { completedHandlers += value; }
            }
            remove { completedHandlers -= value; }
        }

        internal void Complete()
        {
            isDone = true;
            Action<AsyncOperation> handlers = completedHandlers;
            completedHandlers = null;
            if (handlers == null) { return; }
            foreach (Action<AsyncOperation> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(this);
                }
                catch (Exception e)
                {
                    PlayerLoop.Report(e);
                }
            }
        }
    }
}
