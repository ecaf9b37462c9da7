// Working replacement of the LeanTween plug-in: move, rotate, scale and value tweens advanced each frame by a hidden runner, honouring the options Hashtable (ease, onComplete, onCompleteTarget).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only four of LeanTween's ease types are declared here; the real LeanTweenType has many more,
/// such as the quad, cubic, elastic and bounce eases.
/// </summary>
public enum LeanTweenType { linear, easeInOutSine, easeInBack, easeOutBack }

public class LeanTween : MonoBehaviour
{
    private enum Kind { Move, Rotate, RotateLocal, Scale, Value }

    private class Tween
    {
        public GameObject target;
        public Kind kind;
        public Hashtable options;
        public Vector3 from, to;
        public float time, passed;
        public bool started, done;
        public LeanTweenType ease = LeanTweenType.linear;
        public Action<float> onValue;
    }

    private static LeanTween runner;
    private static readonly List<Tween> tweens = new List<Tween>();

    public static void move(GameObject gameObject, Vector3 to, float time) { Add(gameObject, Kind.Move, to, time, null); }
    public static void move(GameObject gameObject, Vector3 to, float time, Hashtable optional) { Add(gameObject, Kind.Move, to, time, optional); }
    public static void rotate(GameObject gameObject, Vector3 to, float time) { Add(gameObject, Kind.Rotate, to, time, null); }
    public static void rotateLocal(GameObject gameObject, Vector3 to, float time, Hashtable optional) { Add(gameObject, Kind.RotateLocal, to, time, optional); }
    public static void scale(GameObject gameObject, Vector3 to, float time) { Add(gameObject, Kind.Scale, to, time, null); }
    public static void scale(GameObject gameObject, Vector3 to, float time, Hashtable optional) { Add(gameObject, Kind.Scale, to, time, optional); }

    public static void value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        value(gameObject, callOnUpdate, from, to, time, null);
    }

    public static void value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time, Hashtable optional)
    {
        Tween t = Add(gameObject, Kind.Value, new Vector3(to, 0f, 0f), time, optional);
        t.onValue = callOnUpdate;
        t.from = new Vector3(from, 0f, 0f);
    }

    public static void cancel(GameObject gameObject)
    {
        foreach (Tween t in tweens)
            if (t.target == gameObject) t.done = true;
    }

    private static Tween Add(GameObject target, Kind kind, Vector3 to, float time, Hashtable options)
    {
        Tween t = new Tween { target = target, kind = kind, to = to, time = time, options = options ?? new Hashtable() };
        if (t.options["ease"] is LeanTweenType) t.ease = (LeanTweenType)t.options["ease"];
        tweens.Add(t);
        if (runner == null)
        {
            GameObject go = new GameObject("LeanTweenRunner");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
        }
        return t;
    }

    private void Update()
    {
        if (runner != this) return;
        float dt = Time.deltaTime;
        for (int i = 0; i < tweens.Count; i++)
        {
            Tween t = tweens[i];
            if (t.done || t.target == null) { t.done = true; continue; }
            if (!t.started) Begin(t);
            t.passed += dt;
            bool end = t.passed >= t.time;
            float f = end ? 1f : iTween.EaseValue(t.ease.ToString(), t.passed / t.time);
            Apply(t, f);
            if (!end) continue;
            t.done = true;
            Complete(t);
        }
        tweens.RemoveAll(t => t.done);
    }

    /// <summary>The start values are read when the tween starts, on its first frame.</summary>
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
            case Kind.Value: t.onValue(v.x); break;
        }
    }

    /// <summary>onComplete is a method name sent to onCompleteTarget, or else to the tweened object.</summary>
    private static void Complete(Tween t)
    {
        string message = t.options["onComplete"] as string;
        if (message == null) return;
        GameObject receiver = t.options["onCompleteTarget"] as GameObject ?? t.target;
        receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
    }
}
