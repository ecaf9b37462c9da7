// Stand-in for the Unity engine: MonoBehaviour (messages, Invoke, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        internal override void BecameActive()
        {
            if (!awoken) { awoken = true; CallMessage("Awake", null, false); }
            if (enabled && !destroyed && gameObject.activeInHierarchy) CallMessage("OnEnable", null, false);
        }
        internal override void BecameInactive()
        {
            if (awoken && enabled) CallMessage("OnDisable", null, false);
            Engine.StopCoroutines(this, null, null);
        }
        internal override void EnabledChanged(bool nowEnabled)
        {
            if (awoken) CallMessage(nowEnabled ? "OnEnable" : "OnDisable", null, false);
        }

        static readonly Dictionary<(Type, string, bool), MethodInfo> messageCache = new Dictionary<(Type, string, bool), MethodInfo>();

        // The method of that name on the most derived type that declares one (private included).
        internal static MethodInfo FindMessage(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            if (messageCache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n > 1) continue;
                    if (found == null || (n == 1) == withArg) found = m;
                }
            return messageCache[key] = found;
        }

        internal bool CallMessage(string methodName, object value, bool withArg)
        {
            MethodInfo m = FindMessage(GetType(), methodName, withArg);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            object result = Engine.Call(this, m, args);
            if (result is IEnumerator e && !destroyed) StartCoroutine(e);
            return true;
        }

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.InvokeEntry { owner = this, name = methodName, time = Time.time + time, rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.InvokeEntry { owner = this, name = methodName, time = Time.time + time, rate = repeatRate }); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == (object)this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.name == methodName); }
        public bool IsInvoking() { return Engine.invokes.Exists(i => i.owner == (object)this); }
        public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == (object)this && i.name == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return StartRoutine(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = FindMessage(GetType(), methodName, value != null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            return Engine.Call(this, m, args) is IEnumerator e ? StartRoutine(e, methodName) : null;
        }
        Coroutine StartRoutine(IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, methodName = methodName, routine = routine };
            c.stack.Push(routine);
            Engine.coroutines.Add(c);
            c.Advance();
            return c;
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName, null); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, null, routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null, null); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, endOfFrame, fixedWait;
        internal int readyFrame;
        internal float readyTime;
        internal Coroutine waitFor;
        internal AsyncOperation waitOp;

        internal bool Ready
        {
            get
            {
                return !endOfFrame && !fixedWait && Time.frameCount >= readyFrame && Time.time >= readyTime
                    && (waitFor == null || waitFor.done) && (waitOp == null || waitOp.isDone);
            }
        }

        // Runs the routine (and nested ones) up to its next yield.
        internal void Advance()
        {
            endOfFrame = fixedWait = false; waitFor = null; waitOp = null; readyTime = 0;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Engine.LogException(ex, owner, methodName ?? "coroutine"); done = true; return; }
                if (done) return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                readyFrame = Time.frameCount + 1;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds w) readyTime = Time.time + w.seconds;
                else if (y is WaitForEndOfFrame) endOfFrame = true;
                else if (y is WaitForFixedUpdate) fixedWait = true;
                else if (y is Coroutine c) { waitFor = c; readyFrame = Time.frameCount; }
                else if (y is AsyncOperation op) waitOp = op;
                return;
            }
        }
    }
}
