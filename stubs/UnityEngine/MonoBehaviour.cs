// Stand-in for Unity's UnityEngine.MonoBehaviour (no engine): coroutines and Invoke run on the FrameLoop.
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) => FrameLoop.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var result = Messages.Call(this, methodName, value == null ? new object[0] : new[] { value }, true);
            return result is IEnumerator e ? FrameLoop.StartCoroutine(this, e, methodName) : null;
        }
        public void StopCoroutine(IEnumerator routine) => FrameLoop.StopCoroutines(this, c => c.routine == routine);
        public void StopCoroutine(Coroutine routine) => FrameLoop.StopCoroutines(this, c => c == routine);
        public void StopAllCoroutines() => FrameLoop.StopCoroutines(this, c => true);

        public void Invoke(string methodName, float time) => FrameLoop.AddInvoke(this, methodName, time, -1f);

        public static void print(object message) => Debug.Log(message);
    }
}
