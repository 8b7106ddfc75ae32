// Engine stand-in: MonoBehaviour with Invoke and coroutines, run by the frame loop in Engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { Engine.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine((IEnumerator)Engine.CallMethod(this, methodName, value));
        }

        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }

        public void StopAllCoroutines() { Engine.StopCoroutines(this); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        float waitUntil = -1;
        Coroutine waitFor;
        AsyncOperation waitOperation;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop() { done = true; }

        /// <summary>Runs the routine up to its next yield that waits; false once it has ended.</summary>
        internal bool Step()
        {
            if (done) return false;
            if (waitUntil >= 0 && Time.time + 1e-3f < waitUntil) return true;
            if (waitFor != null && !waitFor.done) return true;
            if (waitOperation != null && !waitOperation.isDone) return true;
            waitUntil = -1; waitFor = null; waitOperation = null;
            while (stack.Count > 0 && !done)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is WaitForSeconds w) { waitUntil = Time.time + w.seconds; return true; }
                if (current is Coroutine c) { waitFor = c; if (!c.done) return true; continue; }
                if (current is AsyncOperation op) { waitOperation = op; if (!op.isDone) return true; continue; }
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                return true;
            }
            done = true;
            return false;
        }
    }
}
