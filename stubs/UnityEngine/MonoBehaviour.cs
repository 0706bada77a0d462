// Stand-in for the Unity engine: MonoBehaviour life (Awake, OnEnable, Start, Update, LateUpdate,
// OnDisable), coroutines stepped once a frame, and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal string methodName;
        internal float resumeAt;
        internal WWW www;
        internal Coroutine waitFor;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<(string method, float at, float repeat)> invokes = new List<(string, float, float)>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine();
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            Coroutine co = StartCoroutine((IEnumerator)Call(methodName));
            co.methodName = methodName;
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.methodName == methodName) { co.done = true; coroutines.Remove(co); }
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add((methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(i => i.method == methodName);
        }

        internal object Call(string method)
        {
            for (Type t = GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m.Invoke(this, null);
            }
            return null;
        }

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CloneFor(owner);
            copy.started = false;
            copy.coroutines = new List<Coroutine>();
            copy.invokes = new List<(string, float, float)>();
            return copy;
        }

        internal override void Wake()
        {
            if (destroyed) return;
            if (!awoken) { awoken = true; Call("Awake"); }
            // OnEnable is called here without checking enabled, while Unity calls OnEnable only
            // for an enabled behaviour.
            if (!enabledNow && gameObject.activeInHierarchy && !destroyed) { enabledNow = true; Call("OnEnable"); }
        }

        internal override void Sleep()
        {
            foreach (Coroutine co in coroutines) co.done = true;
            coroutines.Clear();
            if (enabledNow) { enabledNow = false; Call("OnDisable"); }
        }

        internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

        internal void StepCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                // A behaviour that is merely disabled has its coroutines paused here, while Unity
                // keeps running coroutines on a disabled behaviour and stops them only when the
                // object goes inactive or is destroyed.
                if (co.done || !Live) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                if (Time.time < co.resumeAt) continue;
                if (co.www != null) co.www.Wait();
                Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal void StepInvokes()
        {
            for (int i = 0; i < invokes.Count; i++)
            {
                var inv = invokes[i];
                if (Time.time < inv.at) continue;
                invokes[i] = (inv.method, inv.at + inv.repeat, inv.repeat);
                if (!Live) return;
                Call(inv.method);
            }
        }

        void Advance(Coroutine co)
        {
            co.resumeAt = 0; co.www = null; co.waitFor = null;
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext()) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                else if (y is WWW www) co.www = www;
                else if (y is Coroutine other) co.waitFor = other;
                return;
            }
            co.done = true;
        }
    }
}
