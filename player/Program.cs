// The player: does the engine's and the device's part (levels, frames at 60 a second, pointer and keys from typed commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Game
{
    public static TextWriter Out = Console.Out;
    static SceneType shownScene;
    static bool hooked;

    /// <summary>Registers the levels and starts as the first scene would: the persistent levels, then the intro through the loader.
    /// Given a level name, starts that level alone, as a developer opens a scene and presses Play.</summary>
    public static void Start(string level = null)
    {
        Engine.RegisterLevel(AsianKitchenSceneName.Loader, LoaderLevel.Build);
        Engine.RegisterLevel(AsianKitchenSceneName.AsianKitchenUI, UILevel.Build);
        Engine.RegisterLevel(AsianKitchenSceneName.Empty, EmptyLevel.Build);
        Engine.RegisterLevel(AsianKitchenSceneName.Intro, IntroLevel.Build);
        // AsianKitchenLoader.LoadScene(SceneType.Start), the way home, names the intro "start".
        Engine.RegisterLevel("start", IntroLevel.Build);
        Engine.RegisterLevel(AsianKitchenSceneName.EatingLevel, EatingLevel.Build);
        Engine.RegisterLevel("sushilevel", SushiLevel.Build);
        Engine.RegisterLevel("souplevel", SoupLevel.Build);
        Engine.RegisterLevel("saladlevel", SaladLevel.Build);
        Engine.RegisterLevel("woklevel", WokLevel.Build);
        PreviewLevels.Register();
        if (!hooked) { Engine.LevelLoaded += name => Out.WriteLine(Stamp() + "level loaded: " + name); hooked = true; }
        GameAssets.Add();
        shownScene = SceneStepManager.GetCurrentSceneType();
        if (level != null) { Application.LoadLevel(level); Frame(); return; }

        Application.LoadLevelAdditive(AsianKitchenSceneName.Loader);
        Frame();
        Application.LoadLevelAdditive(AsianKitchenSceneName.AsianKitchenUI);
        Frame();
        Frame();
        // The loader's target scene is left at its default, Start: the intro.
        CustomLoader.LoadScene(AsianKitchenSceneName.Intro);
        for (int i = 0; i < 600 && !Engine.QuitRequested && shownScene != SceneType.Start; i++) Frame();
    }

    static string Stamp() { return Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s "; }

    /// <summary>One frame, then a line if the scene changed.</summary>
    public static void Frame()
    {
        Engine.Step();
        SceneType now = SceneStepManager.GetCurrentSceneType();
        if (now != shownScene) { shownScene = now; Out.WriteLine(Stamp() + "scene: " + now); }
    }

    static void Frames(float seconds)
    {
        int n = (int)Math.Round(seconds * 60f);
        for (int i = 0; i < n && !Engine.QuitRequested; i++) Frame();
    }

    /// <summary>Runs one typed command; false when the player should end.</summary>
    public static bool Run(string line)
    {
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        // A single name may hold spaces ("Main Camera").
        string name = line.Trim().Substring(w[0].Length).Trim();
        Vector3 p, q;
        switch (w[0])
        {
            case "quit": return false;
            case "wait":
                float s;
                if (w.Length > 1 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out s)) Frames(s);
                else Out.WriteLine("usage: wait SECONDS");
                break;
            case "tap":
                if (w.Length > 1 && Point(name, out p))
                {
                    Input.SetMouse(p, true);
                    Frames(0.05f);
                    Input.SetMouse(p, false);
                    Frame();
                }
                break;
            case "drag":
                // drag NAME TARGET [SECONDS] or drag NAME by DX DY [SECONDS]: SECONDS held at the end before release.
                bool by = w.Length > 4 && w[2] == "by";
                float dx, dy, hold = 0f;
                if (w.Length > (by ? 5 : 3)) float.TryParse(w[by ? 5 : 3], NumberStyles.Float, CultureInfo.InvariantCulture, out hold);
                if (by && Point(w[1], out p) && Number(w[3], out dx) && Number(w[4], out dy)) Drag(p, p + new Vector3(dx, dy, 0f), hold);
                else if (!by && w.Length > 2 && Point(w[1], out p) && Point(w[2], out q)) Drag(p, q, hold);
                break;
            case "click":
                if (w.Length > 2 && Number(w[1], out dx) && Number(w[2], out dy))
                {
                    Input.SetMouse(new Vector3(dx, dy, 0f), true);
                    Frame();
                    Input.SetMouse(new Vector3(dx, dy, 0f), false);
                    Frame();
                }
                else Out.WriteLine("usage: click X Y");
                break;
            case "key":
                KeyCode k;
                if (w.Length > 1 && Enum.TryParse(w[1], true, out k))
                {
                    Input.SetKey(k, true);
                    Frame();
                    Input.SetKey(k, false);
                    Frame();
                }
                else Out.WriteLine("unknown key: " + (w.Length > 1 ? w[1] : ""));
                break;
            case "shake":
                // shake [SECONDS]: the device shaken to and fro (half a second if not given), then still again.
                float shaken = 0.5f;
                if (w.Length > 1) Number(w[1], out shaken);
                for (int i = 0; i < Math.Round(shaken * 60f) && !Engine.QuitRequested; i++)
                {
                    iPhoneInput.SetAcceleration(new Vector3(i / 6 % 2 == 0 ? 1f : -1f, 0f, 0f));
                    Frame();
                }
                iPhoneInput.SetAcceleration(Vector3.zero);
                Frame();
                break;
            case "show":
                if (w.Length > 1) Show(name);
                break;
            case "scene":
                Out.WriteLine("level " + Application.loadedLevelName + ", scene " + SceneStepManager.GetCurrentSceneType());
                break;
            default:
                Out.WriteLine("commands: wait SECONDS, tap NAME, drag NAME TARGET [SECONDS], drag NAME by DX DY [SECONDS], click X Y, key KEYCODE, shake [SECONDS], show NAME, scene, quit (NAME#K: the K-th object of that name)");
                break;
        }
        return !Engine.QuitRequested;
    }

    static bool Number(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>Pointer down at p, moved over half a second to q, held there, then released.</summary>
    static void Drag(Vector3 p, Vector3 q, float hold)
    {
        Input.SetMouse(p, true);
        Frame();
        for (int i = 1; i <= 30; i++) { Input.SetMouse(Vector3.Lerp(p, q, i / 30f), true); Frame(); }
        Frames(hold);
        Input.SetMouse(q, false);
        Frame();
    }

    /// <summary>An object by name: active ones first, then inactive children of active ones; NAME#K is the K-th active one of that name.</summary>
    static GameObject Find(string name)
    {
        int hash = name.LastIndexOf('#'), k;
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k))
        {
            string bare = name.Substring(0, hash);
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                if (t.name == bare && --k == 0) return t.gameObject;
            Out.WriteLine("no object " + name);
            return null;
        }
        GameObject go = GameObject.Find(name);
        if (go != null) return go;
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            foreach (Transform child in t)
                if (child.name == name) return child.gameObject;
        Out.WriteLine("no object named " + name);
        return null;
    }

    /// <summary>Screen point of the object's collider centre, through the top camera that has it in view.</summary>
    static bool Point(string name, out Vector3 screen)
    {
        screen = Vector3.zero;
        GameObject go = Find(name);
        if (go == null) return false;
        Vector3 at = go.collider != null ? go.collider.bounds.center : go.transform.position;
        List<Camera> cams = new List<Camera>(Camera.allCameras);
        cams.Sort((a, b) => b.depth.CompareTo(a.depth));
        foreach (Camera c in cams)
        {
            Vector3 v = c.WorldToViewportPoint(at);
            if (v.z > 0f && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f) { screen = c.WorldToScreenPoint(at); return true; }
        }
        Out.WriteLine("no camera sees " + name);
        return false;
    }

    static void Show(string name)
    {
        GameObject go = Find(name);
        if (go == null) return;
        List<string> types = new List<string>();
        foreach (Component c in go.GetComponents(typeof(Component))) types.Add(c.GetType().Name);
        Vector3 p = go.transform.position;
        Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1}, at ({2:0.##}, {3:0.##}, {4:0.##}), {5}",
            name, go.activeInHierarchy ? "active" : "inactive", p.x, p.y, p.z, string.Join(" ", types)));
        foreach (AudioSource a in go.GetComponents<AudioSource>())
            Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "  audio {0}, volume {1:0.##}, {2}",
                a.clip != null ? a.clip.name : "none", a.volume, a.isPlaying ? "playing" : "stopped"));
    }

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : null);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            if (!Run(line)) break;
        if (Engine.QuitRequested) Out.WriteLine(Stamp() + "the game quit");
    }
}
