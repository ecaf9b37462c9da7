// Stand-in for the Unity engine: the host loop (frames, life cycle, destruction, level loading).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static string pendingLevel;
        static bool pendingAdditive;
        static AsyncOperation pendingOp;
        internal static string loadedLevelName = "";
        internal static bool inGUI;

        internal sealed class InvokeEntry { public MonoBehaviour owner; public string name; public float time, rate; }

        public static bool QuitRequested { get; internal set; }
        public static event Action<string> LevelLoaded;

        public static void RegisterLevel(string name, Action build) { levels[name] = build; }

        /// <summary>
        /// Unlike a Unity prefab asset, this is an inactive object in the scene list, so a
        /// non-additive level load destroys it unless its keep flag is set, as AddResource does.
        /// </summary>
        public static void MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            go.SetActive(false);
        }

        public static void AddResource(string path, Object asset)
        {
            // A resource is an asset, not a scene object: no level load frees it.
            if (asset is GameObject go) go.keep = true;
            resources[path] = asset;
        }

        public static void Reset()
        {
            DestroyTrees(objects.FindAll(go => !go.destroyed && go.transform.parentField == null).ToArray());
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
            pendingLevel = null; pendingOp = null; loadedLevelName = "";
            QuitRequested = false;
            Time.Reset(); Input.Reset(); Physics.Reset(); Random.Reset();
        }

        public static void Run(float seconds)
        {
            // Frames are counted at a fixed 60 per simulated second, so Run(1.5f) makes 90 Step
            // calls, where Unity's frame count depends on the machine.
            int frames = (int)Math.Round(seconds * 60f);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void Step()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            // As in Unity, a script's Start comes before its first FixedUpdate, physics message and Update.
            RunStarts();
            while (Time.fixedTimeInternal + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTimeInternal += Time.fixedDeltaTime;
                ForStarted("FixedUpdate");
            }
            Physics.SendContactMessages();
            ForStarted("Update");
            RunInvokes();
            RunCoroutines();
            ForStarted("LateUpdate");
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is IFrameAdvance fa && !c.destroyed) fa.Advance(Time.deltaTime);
            inGUI = true;
            try { ForStarted("OnGUI"); } finally { inGUI = false; }
            DestroyDue();
            LoadPendingLevel();
        }

        static void ForStarted(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.isActiveAndEnabled && mb.started) mb.CallMessage(message, null, false);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (!mb.started && mb.awoken && mb.isActiveAndEnabled)
                    {
                        any = true;
                        mb.started = true;
                        mb.CallMessage("Start", null, false);
                    }
                if (!any) break;
            }
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.time > Time.time || !invokes.Contains(e)) continue;
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                if (e.rate > 0f) e.time += e.rate; else invokes.Remove(e);
                e.owner.CallMessage(e.name, null, false);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.Ready) c.Advance();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)owner) c.done = true;
        }

        internal static object Call(MonoBehaviour target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(m.IsStatic ? null : target, args); }
            catch (TargetInvocationException ex) { LogException(ex.InnerException ?? ex, target, m.Name); return null; }
        }

        internal static void LogException(Exception ex, MonoBehaviour target, string where)
        {
            Debug.LogError(ex.GetType().Name + " in " + (target == null ? "?" : target.GetType().Name) + "." + where + ": " + ex.Message + "\n" + ex.StackTrace);
        }

        internal static List<Object> FindAll(Type type)
        {
            var r = new List<Object>();
            foreach (GameObject go in objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) r.Add(go);
                foreach (Component c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c);
            }
            return r;
        }

        internal static void ScheduleDestroy(Object obj, float time)
        {
            if (obj is GameObject || obj is Component) pendingDestroy.Add(new KeyValuePair<Object, float>(obj, time));
            else obj.destroyed = true;
        }

        static void DestroyDue()
        {
            foreach (var p in pendingDestroy.ToArray())
            {
                if (p.Value > Time.time) continue;
                pendingDestroy.Remove(p);
                if (!p.Key.destroyed) DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go) DestroyTrees(go);
            else if (obj is Component c)
            {
                // Unity refuses to destroy a Transform and logs an error; this stub destroys its
                // whole GameObject instead.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c.gameObject.activeInHierarchy) c.BecameInactive();
                FinishComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyTrees(params GameObject[] roots)
        {
            foreach (GameObject go in roots) if (go.activeInHierarchy) go.Deactivate();
            // Every script of the trees (an object's, or a whole level's) hears OnDestroy before any of them is gone,
            // so they still find each other.
            foreach (GameObject go in roots)
                foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
                    if (mb.awoken && !mb.destroyed) mb.CallMessage("OnDestroy", null, false);
            foreach (GameObject go in roots)
            {
                RemoveTree(go);
                Transform t = go.transform;
                t.parentField?.children.Remove(t);
                t.parentField = null;
            }
        }

        static void RemoveTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) FinishComponent(c, false);
            foreach (Transform child in go.transform.children.ToArray()) RemoveTree(child.gameObject);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void FinishComponent(Component c, bool sendOnDestroy = true)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken && sendOnDestroy) mb.CallMessage("OnDestroy", null, false);
                behaviours.Remove(mb);
                invokes.RemoveAll(i => i.owner == (object)mb);
                StopCoroutines(mb);
            }
            c.Destroyed();
            c.destroyed = true;
        }

        internal static void RequestLevel(string name, bool additive, AsyncOperation op)
        {
            pendingLevel = name; pendingAdditive = additive; pendingOp = op;
        }

        static void LoadPendingLevel()
        {
            if (pendingLevel == null) return;
            string name = pendingLevel; bool additive = pendingAdditive; AsyncOperation op = pendingOp;
            pendingLevel = null; pendingOp = null;
            if (!levels.TryGetValue(name, out Action build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                if (op != null) op.Finish();
                return;
            }
            if (!additive)
            {
                DestroyTrees(objects.FindAll(go => !go.destroyed && go.transform.parentField == null && !go.keep).ToArray());
                loadedLevelName = name;
            }
            build();
            if (op != null) op.Finish();
            LevelLoaded?.Invoke(name);
        }
    }

    // Components that move on by themselves each frame (animations, audio, particles).
    internal interface IFrameAdvance { void Advance(float dt); }
}
