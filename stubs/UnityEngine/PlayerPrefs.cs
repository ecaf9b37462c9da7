// Stand-in for the Unity engine: PlayerPrefs kept in a text file (one `key<TAB>int<TAB>value` a line; the game keeps only ints).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Only int values are kept, and they reach the file only when Save is called; Unity's
    /// PlayerPrefs also holds floats and strings and writes to disk by itself when the application
    /// quits.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, int> values;

        public static string FilePath
        {
            get
            {
                if (path == null)
                {
                    string env = Environment.GetEnvironmentVariable("ASIANKITCHEN_PREFS");
                    path = !string.IsNullOrEmpty(env) ? env
                        : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".asiankitchen", "playerprefs");
                }
                return path;
            }
            set { path = value; values = null; }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] f = line.Split('\t');
                        if (f.Length == 3 && f[1] == "int") values[f[0]] = int.Parse(f[2], CultureInfo.InvariantCulture);
                    }
                return values;
            }
        }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var p in Values)
                sb.Append(p.Key).Append("\tint\t").Append(p.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
            string dir = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, sb.ToString());
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void DeleteAll() { Values.Clear(); }
    }
}
