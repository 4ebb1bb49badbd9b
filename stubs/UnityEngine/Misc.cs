// Stand-in for Unity's Screen, Resources and the script attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    // The screen of a landscape phone.
    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 in this stub, while Unity reports the real window or
        /// display size.
        /// </summary>
        static int w = 1280, h = 720;
        public static int width { get { return w; } }
        public static int height { get { return h; } }
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object[]> folders = new Dictionary<string, Object[]>();
        internal static void ClearCache() { folders.Clear(); }
        // No asset folder exists here: the host builds a folder's assets once (none without it).
        public static Object[] LoadAll(string path)
        {
            Object[] all;
            if (!folders.TryGetValue(path, out all))
                folders[path] = all = EngineHost.FolderBuilder != null ? EngineHost.FolderBuilder(path) : new Object[0];
            return all;
        }
        /// <summary>
        /// This stub unloads nothing and returns an operation that is already done, while Unity's
        /// operation finishes over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
    }

    // ---- attributes ----
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
