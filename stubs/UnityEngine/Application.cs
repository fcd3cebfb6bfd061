// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): Application, scenes, Time, Debug and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's Application, Time, Debug, Resources and scene types, passing level loads,
    /// clock values and prefab lookups on to Engine.
    /// </summary>
    public static class Application
    {
        public static void LoadLevel(string name) { Engine.LoadScene(name); }
        public static void LoadLevel(int index) { Engine.LoadScene(index); }
        public static int loadedLevel { get { return Engine.activeScene; } }
        /// <summary>
        /// Always LinuxPlayer, unlike Unity, which reports the platform that is actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        const string Languages = "de German en English es Spanish fr French it Italian pt Portuguese";

        // From env LANG (e.g. "pt_BR.UTF-8"), else the current culture; Unknown for a language not in the table.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                string code = lang.Split('_', '.', '@', '-')[0].ToLowerInvariant();
                if (code == "" || code == "c" || code == "posix")
                    code = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                string[] table = Languages.Split(' ');
                for (int i = 0; i + 1 < table.Length; i += 2)
                    if (table[i] == code)
                        return (SystemLanguage)Enum.Parse(typeof(SystemLanguage), table[i + 1]);
                return SystemLanguage.Unknown;
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/60 second, unlike Unity, where it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelStart); } }
    }

    // One stdout line a message.
    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        public static void LogError(object message) { Write("[error] ", message); }

        static void Write(string prefix, object message)
        {
            Console.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
            Console.Out.Flush();
        }
    }

    // Registered prefabs, text files under <app>/Resources (TextAsset), blank placeholders for other assets.
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>
        /// For a missing path of any type other than TextAsset, GameObject or Component, this
        /// returns a new blank instance, where Unity returns null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject template = Engine.Template(path);
            if (template != null)
                return systemTypeInstance.IsInstanceOfType(template) ? template : null;
            string key = path + "|" + systemTypeInstance.FullName, last = path.Substring(path.LastIndexOf('/') + 1);
            Object found;
            if (loaded.TryGetValue(key, out found))
                return found;
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                if (Directory.Exists(dir))
                    foreach (string file in Directory.GetFiles(dir, last + ".*"))
                        if (!file.EndsWith(".meta") && Path.GetFileNameWithoutExtension(file) == last)
                        {
                            found = new TextAsset(File.ReadAllText(file));
                            break;
                        }
            }
            else if (!typeof(GameObject).IsAssignableFrom(systemTypeInstance) && !typeof(Component).IsAssignableFrom(systemTypeInstance))
                found = (Object)Activator.CreateInstance(systemTypeInstance, true);
            if (found != null)
            {
                found.name = last;
                loaded[key] = found;
            }
            return found;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int index;

        public string name { get { return Engine.SceneName(index); } }
    }

    public static class SceneManager
    {
        // During a frame the load happens at its end; outside one, at once.
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

        public static Scene GetActiveScene()
        {
            Scene s = new Scene();
            s.index = Engine.activeScene;
            return s;
        }
    }
}
