// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in a text file (env PLAYERPREFS_PATH, default "PlayerPrefs.prefs").
// One entry a line: <i|f|s> TAB key TAB value; backslash, tab and line breaks escaped as \\ \t \n \r.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every pref in one dictionary, which is loaded from the file on first access. Lines
    /// without exactly three fields are skipped, and the setters and DeleteAll change only that
    /// dictionary. The file changes only when Save rewrites it whole, sorted by key, whereas Unity
    /// also writes prefs on quit.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.prefs"; } }

        // Read from the file at first use.
        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null)
                    return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] fields = line.Split('\t');
                        if (fields.Length != 3)
                            continue;
                        string key = Unescape(fields[1]), v = Unescape(fields[2]);
                        if (fields[0] == "i")
                            values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                        else if (fields[0] == "f")
                            values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                        else
                            values[key] = v;
                    }
                return values;
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            List<string> keys = new List<string>(Values.Keys);
            keys.Sort(StringComparer.Ordinal);
            foreach (string key in keys)
            {
                object v = values[key];
                string type = v is int ? "i" : v is float ? "f" : "s";
                string text = v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    c = n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
