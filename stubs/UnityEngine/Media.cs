// Stand-in for Unity's audio, animation, particles, renderers, materials, textures, cameras and lights: state only, nothing drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // ---- audio ----
    public class AudioClip : Object
    {
        public float length;
    }

    // Play sets playing; a clip with a known length stops by itself once played through (unless looping).
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, mute, playOnAwake = true;
        bool playing;
        float startTime;
        public bool isPlaying
        {
            get { return playing && (loop || clip == null || clip.length <= 0 || Time.time - startTime < clip.length / Math.Max(Math.Abs(pitch), 1e-3f)); }
        }
        public void Play() { if (clip == null) return; playing = true; startTime = Time.time; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        internal override void OnEnabledChanged() { if (!enabled) Stop(); }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    // ---- animation ----
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public bool enabled;
        public WrapMode wrapMode;
        internal float startTime;
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float time { get { return enabled ? (Time.time - startTime) * speed : 0f; } }
        public float normalizedTime { get { return length > 0 ? time / length : 0f; } }
        internal bool Running { get { return enabled && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || length <= 0 || time < length); } }
    }

    // Legacy Animation: a state is made on first use (there is no art); Play/CrossFade make it the playing one.
    public sealed class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
                return s;
            }
        }
        public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.Running) return true; return false; } }
        public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.Running; }
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string animation)
        {
            AnimationState target = this[animation];
            foreach (AnimationState s in states.Values) s.enabled = false;
            target.enabled = true; target.startTime = Time.time;
            return true;
        }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; }
        public void Stop(string name) { AnimationState s; if (states.TryGetValue(name, out s)) s.enabled = false; }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal float start;
        public float normalizedTime { get { return Time.time - start; } }
        public bool IsName(string name) { return stateName != null && (stateName == name || stateName.EndsWith("." + name)); }
    }

    // Parameters are stored; a trigger is a bool that stays set until ResetTrigger (no state machine runs here).
    public class Animator : Behaviour
    {
        public float speed = 1f;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, string> currentState = new Dictionary<int, string>();
        readonly Dictionary<int, float> stateStart = new Dictionary<int, float>();

        T Get<T>(string n) { object v; return parameters.TryGetValue(n, out v) && v is T t ? t : default(T); }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { parameters[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }

        public void Play(string stateName) { Play(stateName, 0, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (layer < 0) layer = 0;
            currentState[layer] = stateName;
            stateStart[layer] = Time.time - normalizedTime;
        }
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName, 0, 0f); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            string s; float t;
            currentState.TryGetValue(layerIndex, out s);
            stateStart.TryGetValue(layerIndex, out t);
            // A state played by name runs its clip once (a second: no clip art here), then the layer is back in its default state.
            if (s != null && Time.time - t >= 1f) { currentState.Remove(layerIndex); s = null; }
            return new AnimatorStateInfo { stateName = s, start = t };
        }
    }

    // ---- particles ----
    public sealed class ParticleSystem : Component
    {
        public struct EmissionModule
        {
            internal ParticleSystem ps;
            public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
        }
        internal bool emissionEnabled = true;
        public float startSize = 1f, duration = 5f;
        public bool loop = true, playOnAwake = true;
        bool playing;
        float startTime;
        public EmissionModule emission { get { return new EmissionModule { ps = this }; } }
        public bool isPlaying { get { return playing && (loop || Time.time - startTime < duration); } }
        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            playing = true; startTime = Time.time;
            if (withChildren) foreach (ParticleSystem c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.Play(false);
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            playing = false;
            if (withChildren) foreach (ParticleSystem c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.Stop(false);
        }
    }

    // ---- rendering state ----
    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { CopyFrom(source); name = source.name; }
        internal override void CopyFrom(Object src)
        {
            Material m = (Material)src;
            shader = m.shader;
            props = new Dictionary<string, object>(m.props);
        }
        T Get<T>(string n, T def) { object v; return props.TryGetValue(n, out v) && v is T t ? t : def; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTextureOffset(string name, Vector2 value) { props[name + "_Offset"] = value; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_Offset", Vector2.zero); }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared = new Material[0];
        [NonSerialized] bool instanced;
        public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } set { shared = new[] { value }; instanced = false; } }
        public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = (Material[])value.Clone(); instanced = false; } }
        // Reading `material` gives this renderer its own copy, as in Unity.
        public Material material
        {
            get { Instance(); if (shared.Length == 0) shared = new[] { new Material((Shader)null) }; return shared[0]; }
            set { sharedMaterial = value; instanced = true; }
        }
        public Material[] materials { get { Instance(); return (Material[])shared.Clone(); } set { shared = (Material[])value.Clone(); instanced = true; } }
        void Instance()
        {
            if (instanced) return;
            for (int i = 0; i < shared.Length; i++) if (shared[i] != null) shared[i] = new Material(shared[i]);
            instanced = true;
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public int targetDisplay;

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
        public Color color = Color.white;
        public float intensity = 1f, range = 10f;
    }
}
