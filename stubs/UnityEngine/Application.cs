// Stand-in for the Unity engine: Application (level loading through registered builders), AsyncOperation, Resources, LayerMask.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        // The player runs 60 frames a second whatever is asked.
        public static int targetFrameRate { set { } }
        public static string loadedLevelName { get { return Engine.loadedLevelName; } }

        public static void LoadLevel(string name) { Engine.RequestLevel(name, false, null); }
        public static void LoadLevelAdditive(string name) { Engine.RequestLevel(name, true, null); }
        public static AsyncOperation LoadLevelAsync(string name) { var op = new AsyncOperation(); Engine.RequestLevel(name, false, op); return op; }

        public static void Quit() { PlayerPrefs.Save(); Engine.QuitRequested = true; }
    }

    public class AsyncOperation
    {
        public bool isDone { get; private set; }
        /// <summary>
        /// In this stub progress jumps from 0.9 straight to 1, whereas Unity's rises from 0 as the
        /// level loads.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.9f; } }
        internal void Finish() { isDone = true; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.resources.TryGetValue(path, out Object o) ? o : null; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o = Load(path);
            return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
    }

    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[8] = "unityinputreceiver"; names[9] = "TouchPanel"; names[10] = "FinalSceneCollider";
        }

        /// <summary>
        /// Only these three layers have names here. For example, "Default" gives -1 in this stub,
        /// where Unity gives 0.
        /// </summary>
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }
}
