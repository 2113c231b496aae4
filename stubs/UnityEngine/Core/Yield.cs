// Stand-in for UnityEngine.YieldInstruction, WaitForSeconds, Coroutine and AsyncOperation (Unity 4 API); see README.md.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
        internal virtual bool KeepWaiting
        {
            get { return false; }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool finished;
        internal Engine.Wait wait;
        internal int waitFrame;
        internal double resumeAt;
        internal YieldInstruction waitOn;

        internal Coroutine()
        {
        }

        internal override bool KeepWaiting
        {
            get { return !finished; }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;

        internal AsyncOperation()
        {
        }

        public bool isDone
        {
            get { return done; }
        }

        public float progress
        {
            // Jumps from 0 to 1 when done, with no values in between, unlike Unity's loading
            // progress.
            get { return done ? 1f : 0f; }
        }

        internal override bool KeepWaiting
        {
            get { return !done; }
        }
    }
}
