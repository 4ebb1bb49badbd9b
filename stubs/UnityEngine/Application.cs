// Stand-in for Unity's Time, Application, SceneManager, PlayerPrefs and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        static float now, unscaledNow, delta, unscaledDelta;
        static int frames;
        internal static bool inFixedStep;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float fixedTime { get; internal set; }

        internal static void Advance()
        {
            frames++;
            unscaledDelta = EngineHost.FrameTime;
            delta = unscaledDelta * timeScale;
            unscaledNow += unscaledDelta;
            now += delta;
        }
        internal static void ResetClock()
        {
            now = unscaledNow = delta = unscaledDelta = 0f; frames = 0; fixedTime = 0f;
            timeScale = 1f; fixedDeltaTime = 0.02f; inFixedStep = false;
        }
        public static float time { get { return inFixedStep ? fixedTime : now; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : delta; } }
        public static float unscaledTime { get { return unscaledNow; } }
        public static float unscaledDeltaTime { get { return unscaledDelta; } }
        public static float realtimeSinceStartup { get { return unscaledNow; } }
        public static int frameCount { get { return frames; } }
    }

    enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        public static string identifier = "com.game";
        public static string persistentDataPath
        {
            get { string p = Path.GetFullPath(EngineHost.DataPath); Directory.CreateDirectory(p); return p; }
        }

        public static int loadedLevel { get { return SceneManagement.SceneManager.loadedIndex; } }
        public static void LoadLevel(int index) { EngineHost.LoadScene(index); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static AsyncOperation LoadLevelAsync(int index) { return EngineHost.LoadScene(index); }
        public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            foreach (GameObject go in EngineHost.SceneObjects()) go.Deliver("OnApplicationQuit", null);
            EngineHost.QuitRequested = true;
        }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Debug
    {
        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string line = type == LogType.Log ? text : type == LogType.Warning ? "Warning: " + text : type == LogType.Exception ? "Exception: " + text : "Error: " + text;
            Console.Out.WriteLine(line);
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        // Nothing is drawn here.
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    // Kept in <DataPath>/playerprefs.txt, one "type<TAB>key<TAB>value" line each (written at every change).
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = Load();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        internal static void Reload() { values = Load(); }
        static Dictionary<string, object> Load()
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            string path = FilePath;
            if (!File.Exists(path)) return d;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), v = Unescape(p[2]);
                if (p[0] == "i") d[key] = int.Parse(v, CultureInfo.InvariantCulture);
                else if (p[0] == "f") d[key] = float.Parse(v, CultureInfo.InvariantCulture);
                else d[key] = v;
            }
            return d;
        }
        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
        static void Set(string key, object v) { values[key] = v; Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int index;
        public int buildIndex { get { return index; } }
        public string name { get { return EngineHost.SceneNames[index]; } }
    }

    public static class SceneManager
    {
        internal static int loadedIndex;
        public static Scene GetActiveScene() { return new Scene { index = loadedIndex }; }
        public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return EngineHost.LoadScene(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int i = EngineHost.SceneIndex(sceneName);
            if (i < 0) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings"); return new AsyncOperation(); }
            return EngineHost.LoadScene(i);
        }
    }
}
