// Stand-in for Unity's player loop: the frame loop the host drives, scene loading and the message dispatch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static Action<int> SceneBuilder;                 // builds scene `index` after the old scene's objects are gone
        public static Func<string, Object[]> FolderBuilder;     // the assets of a Resources folder, in load order (Resources.LoadAll)
        public static string[] SceneNames = { "Menu", "Game" };
        public static string DataPath = ReadDataPath();
        public const float FrameTime = 1f / 30f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Action> posted = new List<Action>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> running = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static int deferred;
        static bool inFrame, loading;
        static int pendingScene = -1;
        static AsyncOperation pendingOp;

        class InvokeEntry { public MonoBehaviour b; public string method; public float time, repeat; public bool cancelled; }

        static string ReadDataPath() { return Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "./data"; }

        // ---- host API ----
        public static void Post(Action a) { lock (posted) posted.Add(a); }

        /// <summary>
        /// Each frame runs, in order, posted actions, pending Start calls, fixed steps, Update,
        /// coroutines, Invoke calls, LateUpdate, end-of-frame coroutines and destroys. Unlike
        /// Unity's player loop, nothing is rendered and no OnGUI message is sent.
        /// </summary>
        public static void Frame()
        {
            inFrame = true;
            try
            {
                Time.Advance();
                Action[] actions;
                lock (posted) { actions = posted.ToArray(); posted.Clear(); }
                foreach (Action a in actions) Guard(a);
                RunStarts();
                while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
                {
                    Time.fixedTime += Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    Each("FixedUpdate");
                    Physics.Simulate(Time.fixedDeltaTime);
                    Time.inFixedStep = false;
                }
                Each("Update");
                ResumeCoroutines(false);
                RunInvokes();
                Each("LateUpdate");
                ResumeCoroutines(true);
                // Destroyed objects are removed only here, after the end-of-frame coroutines have
                // run. Unity removes them after the update loop and before rendering, so
                // end-of-frame code in this stub still sees them.
                RunDestroys();
            }
            finally { inFrame = false; Input.EndFrame(); }
            if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; DoLoadScene(s); }
        }
        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void RunSeconds(float s)
        {
            float end = Time.time + s - 1e-4f;
            do Frame(); while (Time.time < end);
        }

        public static void Reset()
        {
            inFrame = false;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Guard(go.DestroyNow);
            objects.Clear();
            lock (posted) posted.Clear();
            startQueue.Clear(); running.Clear(); coroutines.Clear(); invokes.Clear();
            destroyQueue.Clear(); delayedDestroys.Clear();
            pendingScene = -1; pendingOp = null; deferred = 0;
            Time.ResetClock();
            Input.ResetState();
            SceneManagement.SceneManager.loadedIndex = 0;
            DataPath = ReadDataPath();
            Resources.ClearCache();
        }

        // Makes a prefab: a GameObject kept out of the scene (no messages, not found); Instantiate copies it into the scene.
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            SetAsset(go, true);
            return go;
        }

        // ---- scene loading ----
        internal static AsyncOperation LoadScene(int index)
        {
            AsyncOperation op = new AsyncOperation();
            if (index < 0 || index >= SceneNames.Length)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
                return op;
            }
            // Unity finishes a scene load on a later frame. Here, a call made outside a frame
            // loads at once and returns an operation that is already done. A call made during a
            // frame or a load waits until that frame or load ends, and only the last such request
            // is kept.
            if (inFrame || loading) { pendingScene = index; pendingOp = op; }
            else { DoLoadScene(index); op.done = true; }
            return op;
        }
        static void DoLoadScene(int index)
        {
            loading = true;
            try { LoadOnce(index); } finally { loading = false; }
            if (pendingScene >= 0 && !inFrame) { int s = pendingScene; pendingScene = -1; DoLoadScene(s); }
        }
        static void LoadOnce(int index)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) Guard(go.DestroyNow);
            SceneManagement.SceneManager.loadedIndex = index;
            deferred++;
            try { if (SceneBuilder != null) Guard(() => SceneBuilder(index)); }
            finally { deferred--; }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) ActivateTree(go);
            if (pendingOp != null) { pendingOp.done = true; pendingOp = null; }
        }

        // ---- object registry ----
        internal static bool Deferred { get { return deferred > 0; } }
        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Unregister(GameObject go) { objects.Remove(go); }
        internal static GameObject[] SceneObjects() { return objects.ToArray(); }
        internal static void SetAsset(GameObject go, bool asset)
        {
            if (go.isAsset == asset) return;
            go.isAsset = asset;
            if (asset) objects.Remove(go); else objects.Add(go);
            foreach (Transform t in go.transform.children) SetAsset(t.gameObject, asset);
        }

        internal static void ActivateTree(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy || Deferred) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) mb.Activate();
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeSelf) ActivateTree(t.gameObject);
        }
        internal static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    mb.Disable();
                    foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
                }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeSelf) DeactivateTree(t.gameObject);
        }

        // ---- messages ----
        internal static MethodInfo FindMessage(Type type, string name, object arg)
        {
            Dictionary<string, MethodInfo> byName;
            if (!messageCache.TryGetValue(type, out byName)) messageCache[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (byName.TryGetValue(name, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; if (m.GetParameters().Length == 0) break; }
            byName[name] = found;
            return found;
        }
        internal static void Message(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMessage(b.GetType(), name, null);
            if (m != null && m.GetParameters().Length == 0) Call(b, m, null);
        }
        internal static object Call(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(b, args);
                if (r is IEnumerator ie && b.gameObject.activeInHierarchy) b.StartCoroutine(ie);
                return r;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }
        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static void QueueStart(MonoBehaviour b) { startQueue.Add(b); }
        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                MonoBehaviour[] batch = startQueue.ToArray();
                startQueue.Clear();
                foreach (MonoBehaviour b in batch)
                {
                    if (b.destroyed) continue;
                    if (!b.enableCalled) { b.startQueued = false; continue; }
                    b.started = true;
                    running.Add(b);
                    Message(b, "Start");
                }
            }
        }
        static void Each(string message)
        {
            foreach (MonoBehaviour b in running.ToArray())
                if (b.enableCalled && !b.destroyed) Message(b, message);
            running.RemoveAll(b => b.destroyed);
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.atEndOfFrame == endOfFrame && c.Ready()) c.Step();
            coroutines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { b = b, method = method, time = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour b, string method)
        {
            foreach (InvokeEntry e in invokes) if (e.b == (object)b && (method == null || e.method == method)) e.cancelled = true;
            invokes.RemoveAll(e => e.cancelled);
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled || e.b.destroyed || Time.time + 1e-5f < e.time) continue;
                if (e.repeat > 0) e.time += Math.Max(e.repeat, Time.deltaTime); else e.cancelled = true;
                MethodInfo m = FindMessage(e.b.GetType(), e.method, null);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.b.GetType().Name + "." + e.method + " couldn't be called.");
                else if (m.GetParameters().Length == 0) Call(e.b, m, null);
            }
            invokes.RemoveAll(e => e.cancelled || e.b.destroyed);
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t > 0) delayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }
        static void RunDestroys()
        {
            for (int i = delayedDestroys.Count - 1; i >= 0; i--)
                if (Time.time + 1e-5f >= delayedDestroys[i].Value) { destroyQueue.Add(delayedDestroys[i].Key); delayedDestroys.RemoveAt(i); }
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) if (!o.destroyed) Guard(o.DestroyNow);
            }
        }
    }
}
