// Stand-in for Unity's Time, Application, SceneManager and Debug.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float now, delta;
        static int frames;
        internal static bool inFixedStep;
        public static float fixedDeltaTime = 0.02f;
        public static float fixedTime { get; internal set; }

        internal static void Advance()
        {
            frames++;
            // Each frame moves the clock forward by the fixed EngineHost.FrameTime. In Unity,
            // deltaTime is the measured length of the last frame.
            delta = EngineHost.FrameTime;
            now += delta;
        }
        internal static void ResetClock()
        {
            now = delta = 0f; frames = 0; fixedTime = 0f;
            fixedDeltaTime = 0.02f; inFixedStep = false;
        }
        public static float time { get { return inFixedStep ? fixedTime : now; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : delta; } }
        public static int frameCount { get { return frames; } }
    }

    enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        public static string identifier = "com.game";
        public static string persistentDataPath
        {
            get { string p = Path.GetFullPath(EngineHost.DataPath); Directory.CreateDirectory(p); return p; }
        }

        public static int loadedLevel { get { return SceneManagement.SceneManager.loadedIndex; } }
        public static void LoadLevel(int index) { EngineHost.LoadScene(index); }
        public static AsyncOperation LoadLevelAsync(int index) { return EngineHost.LoadScene(index); }

        /// <summary>
        /// Only logs and sends OnApplicationQuit to the scene objects. Unity's player closes after
        /// this, but here the program keeps running and more frames can still be run.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            foreach (GameObject go in EngineHost.SceneObjects()) go.Deliver("OnApplicationQuit", null);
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
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int index;
        public int buildIndex { get { return index; } }
    }

    public static class SceneManager
    {
        internal static int loadedIndex;
        public static Scene GetActiveScene() { return new Scene { index = loadedIndex }; }
        public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadScene(sceneBuildIndex); }
    }
}
