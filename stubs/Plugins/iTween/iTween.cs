// Working replacement of the iTween plug-in: Hashtable-driven tweens of position (or along a path), rotation, scale and values, each an iTween component on the tweened object (as in iTween, so GetComponent<iTween>() tells one runs), with iTween's callbacks sent by SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only the ease types listed here exist, so any other iTween ease name has no value in this stub.
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>easeInQuad comes first, as in iTween, so an unset EaseType field holds it; easeOutExpo is the default of a call without easetype.</summary>
    public enum EaseType
    {
        easeInQuad, easeOutExpo, easeInCubic, easeOutCubic, easeInOutCubic, linear,
        easeOutBounce, easeInBack, easeOutBack, easeInOutBack, easeOutElastic
    }

    private string method, tweenName;
    private Hashtable args;
    private float time = 1f, delay, elapsed, speed, value;
    private EaseType ease = EaseType.easeOutExpo;
    private bool pingPong, local, started, backwards, stopped;
    private Vector3[] path;
    private float[] lengths;
    private Vector3 from, to, applied;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "moveto"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotateto"); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotateby"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scaleto"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "valueto"); }

    /// <summary>Stops every running tween.</summary>
    public static void Stop() { StopWhere(FindObjectsOfType<iTween>(), t => true); }

    public static void Stop(GameObject target) { StopWhere(target.GetComponents<iTween>(), t => true); }

    /// <summary>Stops the target's tweens whose kind ("move", "rotate", "scale", "value") starts with type.</summary>
    public static void Stop(GameObject target, string type)
    {
        string prefix = type.ToLowerInvariant();
        StopWhere(target.GetComponents<iTween>(), t => t.method.StartsWith(prefix));
    }

    public static void StopByName(GameObject target, string name) { StopWhere(target.GetComponents<iTween>(), t => t.tweenName == name); }

    /// <summary>Draws a path in the editor's gizmos; there is no editor view here.</summary>
    public static void DrawPath(Transform[] path, Color color) { }

    private static void StopWhere(iTween[] tweens, Predicate<iTween> match)
    {
        foreach (iTween t in tweens)
            if (match(t)) { t.stopped = true; Destroy(t); }
    }

    private static void Launch(GameObject target, Hashtable raw, string method)
    {
        // iTween reads its keys in lower case ("isLocal" is "islocal").
        Hashtable args = new Hashtable();
        foreach (DictionaryEntry e in raw)
            args[e.Key.ToString().ToLowerInvariant()] = e.Value;
        // As iTween does, a new move, rotate or scale replaces the one of the same kind on the object,
        // unless it is the very same tween again (a call repeated every frame): then the running one goes on.
        if (method != "valueto")
        {
            foreach (iTween t in target.GetComponents<iTween>())
                if (!t.stopped && t.method == method && Same(t.args, args)) return;
            StopWhere(target.GetComponents<iTween>(), t => t.method.Substring(0, 4) == method.Substring(0, 4));
        }

        iTween tw = target.AddComponent<iTween>();
        tw.method = method;
        tw.args = args;
        tw.tweenName = args["name"] as string;
        if (args.ContainsKey("time")) tw.time = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("speed")) tw.speed = Convert.ToSingle(args["speed"]);
        if (args.ContainsKey("delay")) tw.delay = Convert.ToSingle(args["delay"]);
        if (args.ContainsKey("islocal")) tw.local = (bool)args["islocal"];
        // Only an EaseType value is read here; iTween also accepts the ease name as a string.
        if (args.ContainsKey("easetype")) tw.ease = (EaseType)args["easetype"];
        // Only the string "pingPong" loops in this stub. iTween also takes its LoopType enum and
        // the "loop" type, which restarts the tween; either of those runs once here.
        tw.pingPong = "pingPong".Equals(args["looptype"]);
    }

    private void Update()
    {
        if (stopped) return;
        float dt = Time.deltaTime;
        if (delay > 0f) { delay -= dt; if (delay > 0f) return; }
        // iTween sends the onstart callback at this point; this stub never sends onstart.
        if (!started) Begin();
        elapsed += dt;
        if (elapsed < time)
        {
            float f = elapsed / time;
            Apply(EaseValue(ease.ToString(), backwards ? 1f - f : f));
            Send("onupdate");
            return;
        }
        if (pingPong)
        {
            elapsed -= time;
            backwards = !backwards;
            Apply(backwards ? 1f : 0f);
            return;
        }
        Apply(1f);
        Send("onupdate");
        stopped = true;
        Destroy(this);
        Send("oncomplete");
    }

    private static bool Same(Hashtable a, Hashtable b)
    {
        if (a.Count != b.Count) return false;
        foreach (DictionaryEntry e in b)
            if (!a.ContainsKey(e.Key) || !Equals(a[e.Key], e.Value)) return false;
        return true;
    }

    /// <summary>Reads the start values when the tween really starts (after its delay), as iTween does.</summary>
    private void Begin()
    {
        started = true;
        Transform tr = transform;
        float distance = 0f;
        switch (method)
        {
            case "moveto":
                from = local ? tr.localPosition : tr.position;
                if (args["path"] != null)
                {
                    // The path starts where the object is, as iTween's movetopath does.
                    List<Vector3> points = new List<Vector3> { from };
                    foreach (object p in (IEnumerable)args["path"])
                        points.Add(p is Transform ? ((Transform)p).position : (Vector3)p);
                    path = points.ToArray();
                    lengths = new float[path.Length];
                    for (int i = 1; i < path.Length; i++)
                        lengths[i] = lengths[i - 1] + Vector3.Distance(path[i - 1], path[i]);
                    distance = lengths[lengths.Length - 1];
                }
                else
                {
                    // Only a Vector3 under "position" is read here; iTween also takes a Transform,
                    // or separate x, y and z keys.
                    to = (Vector3)args["position"];
                    distance = Vector3.Distance(from, to);
                }
                break;
            case "rotateto":
                from = local ? tr.localRotation.eulerAngles : tr.rotation.eulerAngles;
                Vector3 target = (Vector3)args["rotation"];
                // Each angle turns the short way round, as iTween does.
                to = new Vector3(from.x + Delta(from.x, target.x), from.y + Delta(from.y, target.y), from.z + Delta(from.z, target.z));
                distance = (to - from).magnitude;
                break;
            case "rotateby":
                // Only the x amount, in turns, is read here; iTween also takes y, z and an
                // "amount" vector.
                to = new Vector3(Convert.ToSingle(args["x"]) * 360f, 0f, 0f);
                distance = to.magnitude;
                break;
            case "scaleto":
                from = tr.localScale;
                // Only a Vector3 under "scale" is read here; iTween also takes a Transform, or
                // separate x, y and z keys.
                to = (Vector3)args["scale"];
                distance = Vector3.Distance(from, to);
                break;
            case "valueto":
                from.x = Convert.ToSingle(args["from"]);
                to.x = Convert.ToSingle(args["to"]);
                distance = Math.Abs(to.x - from.x);
                break;
        }
        if (speed > 0f) time = distance / speed;
    }

    private static float Delta(float from, float to)
    {
        float d = (to - from) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    private static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }

    private Vector3 PathPoint(float f)
    {
        float d = Mathf.Clamp01(f) * lengths[lengths.Length - 1];
        for (int i = 1; i < path.Length; i++)
        {
            if (d <= lengths[i] || i == path.Length - 1)
            {
                float seg = lengths[i] - lengths[i - 1];
                return seg > 0f ? Lerp(path[i - 1], path[i], (d - lengths[i - 1]) / seg) : path[i];
            }
        }
        return path[0];
    }

    private void Apply(float f)
    {
        Transform tr = transform;
        switch (method)
        {
            case "moveto":
                Vector3 p = path != null ? PathPoint(f) : (f >= 1f ? to : Lerp(from, to, f));
                if (local) tr.localPosition = p; else tr.position = p;
                if (path != null && true.Equals(args["orienttopath"]))
                {
                    float ahead = args.ContainsKey("lookahead") ? Convert.ToSingle(args["lookahead"]) : 0.05f;
                    Vector3 look = PathPoint(Mathf.Min(f + ahead, 1f));
                    if ((look - p).sqrMagnitude > 1e-8f) tr.LookAt(look);
                }
                break;
            case "rotateto":
                Quaternion q = Quaternion.Euler(Lerp(from, to, f));
                if (local) tr.localRotation = q; else tr.rotation = q;
                break;
            case "rotateby":
                Vector3 now = to * f;
                // This stub needs the "space" key to be present, whereas iTween falls back to
                // Space.Self when it is missing.
                tr.Rotate(now - applied, (Space)args["space"]);
                applied = now;
                break;
            case "scaleto":
                tr.localScale = f >= 1f ? to : Lerp(from, to, f);
                break;
            case "valueto":
                value = from.x + (to.x - from.x) * f;
                break;
        }
    }

    /// <summary>onupdate gets the current value of a ValueTo; oncomplete gets oncompleteparams.</summary>
    private void Send(string key)
    {
        string message = args[key] as string;
        if (message == null) return;
        GameObject receiver = args[key + "target"] as GameObject ?? gameObject;
        // onupdateparams is ignored here. iTween passes it with onupdate for every kind of tween,
        // and for ValueTo it passes the current value.
        object param = key == "onupdate" ? (method == "valueto" ? (object)value : null) : args[key + "params"];
        if (param != null) receiver.SendMessage(message, param, SendMessageOptions.DontRequireReceiver);
        else receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Robert Penner's easing curves, by iTween's (and LeanTween's) names: easeIn/easeOut/easeInOut + family.</summary>
    internal static float EaseValue(string name, float t)
    {
        if (name == "linear") return t;
        bool inOut = name.StartsWith("easeInOut"), isIn = !inOut && name.StartsWith("easeIn");
        string family = name.Substring(inOut ? 9 : isIn ? 6 : 7);
        if (isIn) return In(family, t);
        if (!inOut) return 1f - In(family, 1f - t);
        return t < 0.5f ? In(family, 2f * t) / 2f : 1f - In(family, 2f - 2f * t) / 2f;
    }

    private static float In(string family, float t)
    {
        switch (family)
        {
            case "Quad": return t * t;
            case "Cubic": return t * t * t;
            case "Sine": return 1f - (float)Math.Cos(t * Math.PI / 2);
            case "Expo": return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
            case "Back": return t * t * (2.70158f * t - 1.70158f);
            case "Elastic": return t <= 0f || t >= 1f ? t : -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
            case "Bounce": return 1f - BounceOut(1f - t);
            default: return t;
        }
    }

    private static float BounceOut(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
