// Stand-in for Unity's Screen, Cursor, quality/render settings, SystemInfo, Resources and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }

    // The screen of a landscape phone; the host may change it with SetResolution.
    public static class Screen
    {
        static int w = 1280, h = 720;
        public static int width { get { return w; } }
        public static int height { get { return h; } }
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; }
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor = Color.gray, ambientLight = Color.gray;
    }

    public static class SystemInfo
    {
        static string id;
        // A stable id kept in the data folder.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id != null) return id;
                string path = Path.Combine(Application.persistentDataPath, "device-id");
                if (File.Exists(path)) id = File.ReadAllText(path).Trim();
                if (string.IsNullOrEmpty(id)) { id = Guid.NewGuid().ToString("N"); File.WriteAllText(path, id); }
                return id;
            }
        }
        internal static void ResetId() { id = null; }
        public static string deviceModel { get { return Environment.MachineName; } }
    }

    // Without asset files: a GameObject path gives a prefab (filled by EngineHost.PrefabBuilder), other types a blank placeholder named after the path.
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object[]> folders = new Dictionary<string, Object[]>();
        internal static void ClearCache() { cache.Clear(); folders.Clear(); }
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            Object o;
            if (cache.TryGetValue(key, out o) && o != null) return o;
            string name = Path.GetFileName(path);
            if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object))
            {
                GameObject go = EngineHost.Prefab(name);
                if (EngineHost.PrefabBuilder != null) EngineHost.PrefabBuilder(path, go);
                o = go;
            }
            else if (typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                GameObject go = EngineHost.Prefab(name);
                if (EngineHost.PrefabBuilder != null) EngineHost.PrefabBuilder(path, go);
                o = go.GetComponent(systemTypeInstance) ?? go.AddComponent(systemTypeInstance);
            }
            else if (systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture)) o = new Texture2D(1, 1);
            else if (systemTypeInstance == typeof(Material)) o = new Material((Shader)null);
            else o = (Object)Activator.CreateInstance(systemTypeInstance, true);
            o.name = name;
            cache[key] = o;
            return o;
        }
        // No asset folder exists here: the host builds a folder's assets once (none without it).
        public static Object[] LoadAll(string path)
        {
            Object[] all;
            if (!folders.TryGetValue(path, out all))
                folders[path] = all = EngineHost.FolderBuilder != null ? EngineHost.FolderBuilder(path) : new Object[0];
            return all;
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
    }

    // ---- attributes ----
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    public class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute() { height = 8; } public SpaceAttribute(float height) { this.height = height; } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
}
