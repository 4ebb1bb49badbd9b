// Stand-in for Unity's audio, animation, particles, renderers, materials, textures, cameras and lights: state only, nothing drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // ---- audio ----
    public class AudioClip : Object
    {
    }

    // Play sets playing (a clip has no length here, so it plays until stopped).
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { if (clip == null) return; playing = true; }
        public void Stop() { playing = false; }
        internal override void OnEnabledChanged() { if (!enabled) Stop(); }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    // ---- animation ----
    public struct AnimatorStateInfo
    {
        internal string stateName;
        public bool IsName(string name) { return stateName != null && (stateName == name || stateName.EndsWith("." + name)); }
    }

    // Parameters are stored; a trigger is a bool that stays set (no state machine runs here).
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, string> currentState = new Dictionary<int, string>();
        readonly Dictionary<int, float> stateStart = new Dictionary<int, float>();

        T Get<T>(string n) { object v; return parameters.TryGetValue(n, out v) && v is T t ? t : default(T); }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        /// <summary>
        /// dampTime and deltaTime are ignored in this stub and the value is set at once, while
        /// Unity moves the parameter toward the value over dampTime.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { parameters[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }

        public void Play(string stateName)
        {
            currentState[0] = stateName;
            stateStart[0] = Time.time;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            string s; float t;
            currentState.TryGetValue(layerIndex, out s);
            stateStart.TryGetValue(layerIndex, out t);
            // A state played by name runs its clip once (a second: no clip art here), then the layer is back in its default state.
            if (s != null && Time.time - t >= 1f) { currentState.Remove(layerIndex); s = null; }
            return new AnimatorStateInfo { stateName = s };
        }
    }

    // ---- particles ----
    public sealed class ParticleSystem : Component
    {
        public float startSize = 1f;
        // Nothing plays here, so there is nothing to stop.
        public void Stop() { }
    }

    // ---- rendering state ----
    public class Shader : Object
    {
    }

    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { name = shader != null ? shader.name : ""; }
        public Material(Material source) { CopyFrom(source); name = source.name; }
        internal override void CopyFrom(Object src)
        {
            props = new Dictionary<string, object>(((Material)src).props);
        }
        T Get<T>(string n, T def) { object v; return props.TryGetValue(n, out v) && v is T t ? t : def; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetTextureOffset(string name, Vector2 value) { props[name + "_Offset"] = value; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_Offset", new Vector2(0, 0)); }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared = new Material[0];
        [NonSerialized] bool instanced;
        public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } set { shared = new[] { value }; instanced = false; } }
        // Reading `material` gives this renderer its own copy, as in Unity.
        public Material material
        {
            get { Instance(); if (shared.Length == 0) shared = new[] { new Material((Shader)null) }; return shared[0]; }
            set { sharedMaterial = value; instanced = true; }
        }
        void Instance()
        {
            if (instanced) return;
            // Each copy keeps the source's name here, while Unity adds " (Instance)" to the name
            // of an instanced material.
            for (int i = 0; i < shared.Length; i++) if (shared[i] != null) shared[i] = new Material(shared[i]);
            instanced = true;
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f;

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
        public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

        public Ray ViewportPointToRay(Vector3 v)
        {
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 dir = transform.rotation * new Vector3((2 * v.x - 1) * h * aspect, (2 * v.y - 1) * h, 1f);
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            return ViewportPointToRay(new Vector3(p.x / Math.Max(1, Screen.width), p.y / Math.Max(1, Screen.height), p.z));
        }
    }

    public class Light : Behaviour
    {
    }
}
