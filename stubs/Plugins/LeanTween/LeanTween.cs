// Working replacement of the LeanTween plug-in: move, rotate, scale and value tweens advanced each frame by a hidden runner, honouring the options Hashtable (ease, delay, onComplete...).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
    easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
    easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
    easeInCirc, easeOutCirc, easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce,
    easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, easeSpring
}

public class LeanTween : MonoBehaviour
{
    private enum Kind { Move, Rotate, RotateLocal, Scale, Value }

    private class Tween
    {
        public int id;
        public GameObject target;
        public Kind kind;
        public Hashtable options;
        public Vector3 from, to;
        public float time, delay, passed;
        public bool started, done;
        public LeanTweenType ease = LeanTweenType.linear;
        public Action<float> onValue;
        public string valueMessage;
    }

    private static LeanTween runner;
    private static readonly List<Tween> tweens = new List<Tween>();
    private static int lastId;

    public static int move(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, Kind.Move, to, time, null); }
    public static int move(GameObject gameObject, Vector3 to, float time, Hashtable optional) { return Add(gameObject, Kind.Move, to, time, optional); }
    public static int rotate(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, Kind.Rotate, to, time, null); }
    public static int rotate(GameObject gameObject, Vector3 to, float time, Hashtable optional) { return Add(gameObject, Kind.Rotate, to, time, optional); }
    public static int rotateLocal(GameObject gameObject, Vector3 to, float time, Hashtable optional) { return Add(gameObject, Kind.RotateLocal, to, time, optional); }
    public static int scale(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, Kind.Scale, to, time, null); }
    public static int scale(GameObject gameObject, Vector3 to, float time, Hashtable optional) { return Add(gameObject, Kind.Scale, to, time, optional); }

    public static int value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return value(gameObject, callOnUpdate, from, to, time, null);
    }

    public static int value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time, Hashtable optional)
    {
        int id = Add(gameObject, Kind.Value, new Vector3(to, 0f, 0f), time, optional);
        Tween t = tweens[tweens.Count - 1];
        t.onValue = callOnUpdate;
        t.from = new Vector3(from, 0f, 0f);
        return id;
    }

    /// <summary>The callback given by name is sent to the tweened object with each value.</summary>
    public static int value(GameObject gameObject, string callOnUpdate, float from, float to, float time, Hashtable optional)
    {
        int id = value(gameObject, (Action<float>)null, from, to, time, optional);
        tweens[tweens.Count - 1].valueMessage = callOnUpdate;
        return id;
    }

    public static void cancel(GameObject gameObject)
    {
        foreach (Tween t in tweens)
            if (t.target == gameObject) t.done = true;
    }

    public static void cancel(GameObject gameObject, int id)
    {
        foreach (Tween t in tweens)
            if (t.target == gameObject && t.id == id) t.done = true;
    }

    private static int Add(GameObject target, Kind kind, Vector3 to, float time, Hashtable options)
    {
        Tween t = new Tween { id = ++lastId, target = target, kind = kind, to = to, time = time, options = options ?? new Hashtable() };
        if (t.options["ease"] is LeanTweenType) t.ease = (LeanTweenType)t.options["ease"];
        if (t.options.ContainsKey("delay")) t.delay = Convert.ToSingle(t.options["delay"]);
        tweens.Add(t);
        if (runner == null)
        {
            GameObject go = new GameObject("LeanTweenRunner");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
        }
        return t.id;
    }

    private void Update()
    {
        if (runner != this) return;
        float dt = Time.deltaTime;
        for (int i = 0; i < tweens.Count; i++)
        {
            Tween t = tweens[i];
            if (t.done || t.target == null) { t.done = true; continue; }
            if (t.delay > 0f) { t.delay -= dt; if (t.delay > 0f) continue; }
            if (!t.started) Begin(t);
            t.passed += dt;
            bool end = t.passed >= t.time;
            float f = end ? 1f : iTweenEase(t.ease, t.passed / t.time);
            Apply(t, f);
            if (!end) continue;
            t.done = true;
            Complete(t);
        }
        tweens.RemoveAll(t => t.done);
    }

    private static float iTweenEase(LeanTweenType ease, float f)
    {
        return ease == LeanTweenType.notUsed ? f : iTween.EaseValue(ease.ToString(), f);
    }

    /// <summary>The start values are read when the tween starts, after its delay.</summary>
    private static void Begin(Tween t)
    {
        t.started = true;
        Transform tr = t.target.transform;
        switch (t.kind)
        {
            case Kind.Move: t.from = tr.position; break;
            case Kind.Scale: t.from = tr.localScale; break;
            case Kind.Rotate:
            case Kind.RotateLocal:
                t.from = t.kind == Kind.Rotate ? tr.rotation.eulerAngles : tr.localRotation.eulerAngles;
                // Every angle turns the short way round.
                t.to = new Vector3(t.from.x + Delta(t.from.x, t.to.x), t.from.y + Delta(t.from.y, t.to.y), t.from.z + Delta(t.from.z, t.to.z));
                break;
        }
    }

    private static float Delta(float from, float to)
    {
        float d = (to - from) % 360f;
        return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
    }

    private static void Apply(Tween t, float f)
    {
        Transform tr = t.target.transform;
        Vector3 v = t.from + (t.to - t.from) * f;
        switch (t.kind)
        {
            case Kind.Move: tr.position = v; break;
            case Kind.Scale: tr.localScale = v; break;
            case Kind.Rotate: tr.rotation = Quaternion.Euler(v); break;
            case Kind.RotateLocal: tr.localRotation = Quaternion.Euler(v); break;
            case Kind.Value:
                if (t.onValue != null) t.onValue(v.x);
                if (t.valueMessage != null) t.target.SendMessage(t.valueMessage, v.x, SendMessageOptions.DontRequireReceiver);
                break;
        }
        Call(t, "onUpdate", "onUpdateTarget", v.x);
    }

    private static void Complete(Tween t)
    {
        object param = t.options["onCompleteParam"];
        Call(t, "onComplete", "onCompleteTarget", param);
    }

    /// <summary>A callback is an Action, an Action taking the parameter, or a method name sent to the target (default the tweened object).</summary>
    private static void Call(Tween t, string key, string targetKey, object param)
    {
        object callback = t.options[key];
        if (callback == null) return;
        if (callback is Action) { ((Action)callback)(); return; }
        if (callback is Action<float> && param is float) { ((Action<float>)callback)((float)param); return; }
        if (callback is Action<object>) { ((Action<object>)callback)(param); return; }
        string message = callback as string;
        if (message == null) return;
        GameObject receiver = t.options[targetKey] as GameObject ?? t.target;
        if (receiver == null) return;
        if (param != null) receiver.SendMessage(message, param, SendMessageOptions.DontRequireReceiver);
        else receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
    }
}
