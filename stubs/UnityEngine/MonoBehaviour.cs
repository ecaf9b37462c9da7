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
            Engine.StopCoroutines(this);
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
        public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == (object)this && i.name == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Advance();
            return c;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int readyFrame;
        internal float readyTime;

        internal bool Ready { get { return Time.frameCount >= readyFrame && Time.time >= readyTime; } }

        // Runs the routine up to its next yield.
        internal void Advance()
        {
            bool moved;
            try { moved = routine.MoveNext(); }
            catch (Exception ex) { Engine.LogException(ex, owner, "coroutine"); done = true; return; }
            if (done) return;
            if (!moved) { done = true; return; }
            readyFrame = Time.frameCount + 1;
            // Any yielded value other than WaitForSeconds, including a Coroutine from
            // StartCoroutine, resumes on the next frame here, unlike Unity, which waits for a
            // yielded coroutine to finish.
            readyTime = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }
    }
}
