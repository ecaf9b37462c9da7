// Working replacement of the iTween plug-in: Hashtable-driven tweens of position (or along a path), rotation, scale and values, advanced each frame by a hidden runner, with iTween's callbacks sent by SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
        easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
        easeInElastic, easeOutElastic, easeInOutElastic
    }

    public enum LoopType { none, loop, pingPong }

    private class Tween
    {
        public GameObject target;
        public string method, name;
        public Hashtable args;
        public float time = 1f, delay, elapsed, speed;
        public EaseType ease = EaseType.easeOutExpo;
        public LoopType loop;
        public bool local, started, backwards, stopped;
        public Vector3[] path;
        public float[] lengths;
        public Vector3 from, to, applied;
        public object fromValue, toValue;
    }

    private static iTween runner;
    private static readonly List<Tween> tweens = new List<Tween>();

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
    public static void Stop() { foreach (Tween t in tweens) t.stopped = true; }

    public static void Stop(GameObject target) { StopWhere(t => t.target == target); }

    /// <summary>Stops the target's tweens whose kind ("move", "rotate", "scale", "value") starts with type.</summary>
    public static void Stop(GameObject target, string type)
    {
        string prefix = type.ToLowerInvariant();
        StopWhere(t => t.target == target && t.method.StartsWith(prefix));
    }

    public static void StopByName(GameObject target, string name) { StopWhere(t => t.target == target && t.name == name); }

    /// <summary>Draws a path in the editor's gizmos; there is no editor view here.</summary>
    public static void DrawPath(Transform[] path, Color color) { }

    private static void StopWhere(Predicate<Tween> match)
    {
        foreach (Tween t in tweens)
            if (match(t)) t.stopped = true;
    }

    private static void Launch(GameObject target, Hashtable raw, string method)
    {
        if (target == null) return;
        Hashtable args = new Hashtable();
        foreach (DictionaryEntry e in raw)
            args[e.Key.ToString().ToLowerInvariant()] = e.Value;
        // As iTween does, a new move, rotate or scale replaces the one of the same kind on the object.
        if (method != "valueto")
            StopWhere(t => t.target == target && t.method.Substring(0, 4) == method.Substring(0, 4));

        Tween tw = new Tween { target = target, method = method, args = args };
        tw.name = args["name"] as string;
        if (args.ContainsKey("time")) tw.time = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("speed")) tw.speed = Convert.ToSingle(args["speed"]);
        if (args.ContainsKey("delay")) tw.delay = Convert.ToSingle(args["delay"]);
        if (args.ContainsKey("islocal")) tw.local = (bool)args["islocal"];
        object ease = args["easetype"];
        if (ease is EaseType) tw.ease = (EaseType)ease;
        else if (ease is string) tw.ease = (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true);
        object loop = args["looptype"];
        if (loop is LoopType) tw.loop = (LoopType)loop;
        else if (loop is string) tw.loop = (LoopType)Enum.Parse(typeof(LoopType), (string)loop, true);
        tweens.Add(tw);
        EnsureRunner();
    }

    private static void EnsureRunner()
    {
        if (runner != null) return;
        GameObject go = new GameObject("iTweenRunner");
        DontDestroyOnLoad(go);
        runner = go.AddComponent<iTween>();
    }

    private void Update()
    {
        if (runner != this) return;
        float dt = Time.deltaTime;
        // Callbacks may start or stop tweens, so the list is walked by index.
        for (int i = 0; i < tweens.Count; i++)
        {
            Tween t = tweens[i];
            if (t.stopped || t.target == null) { t.stopped = true; continue; }
            if (!t.target.activeInHierarchy) continue;
            if (t.delay > 0f) { t.delay -= dt; if (t.delay > 0f) continue; }
            if (!t.started) Begin(t);
            if (t.stopped) continue;
            t.elapsed += dt;
            if (t.elapsed < t.time)
            {
                float f = t.elapsed / t.time;
                Apply(t, EaseValue(t.ease.ToString(), t.backwards ? 1f - f : f));
                Send(t, "onupdate", CurrentValue(t));
                continue;
            }
            if (t.loop != LoopType.none)
            {
                t.elapsed -= t.time;
                if (t.loop == LoopType.pingPong) t.backwards = !t.backwards;
                Apply(t, t.backwards ? 1f : 0f);
                continue;
            }
            Apply(t, 1f);
            Send(t, "onupdate", CurrentValue(t));
            t.stopped = true;
            Send(t, "oncomplete", null);
        }
        tweens.RemoveAll(t => t.stopped);
    }

    private static Vector3 V3(object o, Vector3 current, bool local, bool position)
    {
        Transform tr = o as Transform;
        if (tr != null) return position ? (local ? tr.localPosition : tr.position) : (local ? tr.localRotation.eulerAngles : tr.rotation.eulerAngles);
        return o is Vector3 ? (Vector3)o : current;
    }

    private static Vector3 Axes(Hashtable args, Vector3 v)
    {
        if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
        return v;
    }

    /// <summary>Reads the start values when the tween really starts (after its delay), as iTween does.</summary>
    private static void Begin(Tween t)
    {
        t.started = true;
        Transform tr = t.target.transform;
        Hashtable a = t.args;
        float distance = 0f;
        switch (t.method)
        {
            case "moveto":
                t.from = t.local ? tr.localPosition : tr.position;
                if (a["path"] != null)
                {
                    List<Vector3> points = new List<Vector3>();
                    if (!a.ContainsKey("movetopath") || (bool)a["movetopath"]) points.Add(t.from);
                    foreach (object p in (IEnumerable)a["path"])
                        points.Add(p is Transform ? (t.local ? ((Transform)p).localPosition : ((Transform)p).position) : (Vector3)p);
                    t.path = points.ToArray();
                    t.lengths = new float[t.path.Length];
                    for (int i = 1; i < t.path.Length; i++)
                        t.lengths[i] = t.lengths[i - 1] + Vector3.Distance(t.path[i - 1], t.path[i]);
                    t.to = t.path[t.path.Length - 1];
                    distance = t.lengths[t.lengths.Length - 1];
                }
                else
                {
                    t.to = Axes(a, V3(a["position"], t.from, t.local, true));
                    distance = Vector3.Distance(t.from, t.to);
                }
                break;
            case "rotateto":
                t.from = t.local ? tr.localRotation.eulerAngles : tr.rotation.eulerAngles;
                Vector3 target = Axes(a, V3(a["rotation"], t.from, t.local, false));
                // Each angle turns the short way round, as iTween does.
                t.to = new Vector3(t.from.x + Delta(t.from.x, target.x), t.from.y + Delta(t.from.y, target.y), t.from.z + Delta(t.from.z, target.z));
                distance = (t.to - t.from).magnitude;
                break;
            case "rotateby":
                t.to = Axes(a, a["amount"] is Vector3 ? (Vector3)a["amount"] : Vector3.zero) * 360f;
                distance = t.to.magnitude;
                break;
            case "scaleto":
                t.from = tr.localScale;
                t.to = Axes(a, V3(a["scale"], t.from, true, true));
                distance = Vector3.Distance(t.from, t.to);
                break;
            case "valueto":
                t.fromValue = a["from"];
                t.toValue = a["to"];
                distance = ValueDistance(t.fromValue, t.toValue);
                break;
        }
        if (t.speed > 0f) t.time = distance / t.speed;
        Send(t, "onstart", null);
        if (t.time <= 0f) t.elapsed = t.time = 0f;
    }

    private static float Delta(float from, float to)
    {
        float d = (to - from) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    private static float ValueDistance(object from, object to)
    {
        if (from is Vector3) return Vector3.Distance((Vector3)from, (Vector3)to);
        if (from is Vector2) return Vector2.Distance((Vector2)from, (Vector2)to);
        if (from is Color) { Color a = (Color)from, b = (Color)to; return new Vector4(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a).magnitude; }
        return Math.Abs(Convert.ToSingle(to) - Convert.ToSingle(from));
    }

    private static object CurrentValue(Tween t)
    {
        if (t.method != "valueto") return t.args["onupdateparams"];
        float f = t.elapsed >= t.time ? (t.backwards ? 0f : 1f) : EaseValue(t.ease.ToString(), (t.backwards ? t.time - t.elapsed : t.elapsed) / t.time);
        object a = t.fromValue, b = t.toValue;
        if (a is Vector3) return (Vector3)a + ((Vector3)b - (Vector3)a) * f;
        if (a is Vector2) return (Vector2)a + ((Vector2)b - (Vector2)a) * f;
        if (a is Color) { Color c = (Color)a, d = (Color)b; return new Color(c.r + (d.r - c.r) * f, c.g + (d.g - c.g) * f, c.b + (d.b - c.b) * f, c.a + (d.a - c.a) * f); }
        float x = Convert.ToSingle(a);
        return x + (Convert.ToSingle(b) - x) * f;
    }

    private static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }

    private static Vector3 PathPoint(Tween t, float f)
    {
        float d = Mathf.Clamp01(f) * t.lengths[t.lengths.Length - 1];
        for (int i = 1; i < t.path.Length; i++)
        {
            if (d <= t.lengths[i] || i == t.path.Length - 1)
            {
                float seg = t.lengths[i] - t.lengths[i - 1];
                return seg > 0f ? Lerp(t.path[i - 1], t.path[i], (d - t.lengths[i - 1]) / seg) : t.path[i];
            }
        }
        return t.path[0];
    }

    private static void Apply(Tween t, float f)
    {
        Transform tr = t.target.transform;
        switch (t.method)
        {
            case "moveto":
                Vector3 p = t.path != null ? PathPoint(t, f) : (f >= 1f ? t.to : Lerp(t.from, t.to, f));
                if (t.local) tr.localPosition = p; else tr.position = p;
                if (t.path != null && t.args["orienttopath"] is bool && (bool)t.args["orienttopath"])
                {
                    float ahead = t.args.ContainsKey("lookahead") ? Convert.ToSingle(t.args["lookahead"]) : 0.05f;
                    Vector3 look = PathPoint(t, Mathf.Min(f + ahead, 1f));
                    if ((look - p).sqrMagnitude > 1e-8f) tr.LookAt(t.local && tr.parent != null ? tr.parent.TransformPoint(look) : look);
                }
                object lt = t.args["looktarget"];
                if (lt is Transform) tr.LookAt((Transform)lt);
                else if (lt is Vector3) tr.LookAt((Vector3)lt);
                break;
            case "rotateto":
                Quaternion q = Quaternion.Euler(Lerp(t.from, t.to, f));
                if (t.local) tr.localRotation = q; else tr.rotation = q;
                break;
            case "rotateby":
                Vector3 now = t.to * f;
                object space = t.args["space"];
                tr.Rotate(now - t.applied, space is Space ? (Space)space : Space.Self);
                t.applied = now;
                break;
            case "scaleto":
                tr.localScale = f >= 1f ? t.to : Lerp(t.from, t.to, f);
                break;
        }
    }

    private static void Send(Tween t, string key, object value)
    {
        string message = t.args[key] as string;
        if (message == null) return;
        object target = t.args[key + "target"];
        GameObject receiver = target is Component ? ((Component)target).gameObject : target as GameObject ?? t.target;
        if (receiver == null) return;
        object param = key == "onupdate" ? value : t.args[key + "params"];
        if (param != null) receiver.SendMessage(message, param, SendMessageOptions.DontRequireReceiver);
        else receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Robert Penner's easing curves, by iTween's (and LeanTween's) names: easeIn/easeOut/easeInOut + family.</summary>
    internal static float EaseValue(string name, float t)
    {
        if (name == "linear") return t;
        if (name == "spring" || name == "easeSpring")
        {
            t = Mathf.Clamp01(t);
            return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * (float)Math.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
        }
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
            case "Quart": return t * t * t * t;
            case "Quint": return t * t * t * t * t;
            case "Sine": return 1f - (float)Math.Cos(t * Math.PI / 2);
            case "Expo": return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
            case "Circ": return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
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
