// Stand-in for Unity's coroutine and yield types (Coroutine, WaitForSeconds, WaitForEndOfFrame, ...), stepped by the FrameLoop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, EndOfFrame, Fixed, Inner }
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal Wait wait;
        internal float until;
        internal Coroutine inner;
        internal int stepFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        // Runs the routine to its next yield and notes what it waits for; a nested IEnumerator runs as its own coroutine.
        internal void Step()
        {
            stepFrame = Time.frameCount;
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e) { done = true; FrameLoop.Report(e); return; }
            inner = null;
            switch (routine.Current)
            {
                case WaitForSeconds w: wait = Wait.Seconds; until = Time.time + w.seconds; break;
                case WaitForEndOfFrame _: wait = Wait.EndOfFrame; break;
                case Coroutine c: wait = Wait.Inner; inner = c; break;
                case IEnumerator e:
                    inner = FrameLoop.StartCoroutine(owner, e);
                    wait = inner == null ? Wait.Frame : Wait.Inner;
                    break;
                default: wait = Wait.Frame; break;
            }
        }
    }

    // Scene loads finish at once here, so an operation is always done.
    public class AsyncOperation : YieldInstruction
    {
        public float progress => 1f;
    }
}
