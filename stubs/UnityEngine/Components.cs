// Stand-in for Unity's engine: cameras, animation, audio, colliders (their bounds and moves in Physics.cs), renderers, assets and the Android bridge; plain state, nothing drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        /// <summary>
        /// Computed from the screen size and the viewport rect, with no setter, whereas Unity lets
        /// a script override a camera's aspect.
        /// </summary>
        public float aspect { get { return pixelWidth / pixelHeight; } }
        public float pixelWidth { get { return Screen.width * rect.width; } }
        public float pixelHeight { get { return Screen.height * rect.height; } }
        Matrix4x4? proj;
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (proj.HasValue) return proj.Value;
                var m = new Matrix4x4();
                if (orthographic)
                {
                    float h = orthographicSize, w = h * aspect;
                    m.m00 = 1f / w; m.m11 = 1f / h; m.m22 = -2f / (farClipPlane - nearClipPlane);
                    m.m23 = -(farClipPlane + nearClipPlane) / (farClipPlane - nearClipPlane); m.m33 = 1f;
                }
                else
                {
                    float f = 1f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
                    m.m00 = f / aspect; m.m11 = f; m.m22 = -(farClipPlane + nearClipPlane) / (farClipPlane - nearClipPlane);
                    m.m23 = -2f * farClipPlane * nearClipPlane / (farClipPlane - nearClipPlane); m.m32 = -1f;
                }
                return m;
            }
            set { proj = value; }
        }
        public void ResetProjectionMatrix() { proj = null; }
        public void ResetWorldToCameraMatrix() { }
        public Matrix4x4 worldToCameraMatrix { get { return Matrix4x4.Scale(new Vector3(1, 1, -1)) * transform.worldToLocalMatrix; } }

        public static Camera main
        {
            get { foreach (var go in Engine.Live()) if (go.tag == "MainCamera" && go.activeInHierarchy) { var c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; } return null; }
        }
        /// <summary>
        /// Gives Camera.main here. Unity's Camera.current is the camera that is rendering at that
        /// moment, which is null outside rendering callbacks.
        /// </summary>
        public static Camera current { get { return main; } }
        public static Camera[] allCameras
        {
            get { return Engine.Live().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToArray(); }
        }
        public static int allCamerasCount { get { return allCameras.Length; } }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var v = worldToCameraMatrix.MultiplyPoint3x4(p);
            var c = projectionMatrix;
            float x = c.m00 * v.x + c.m01 * v.y + c.m02 * v.z + c.m03, y = c.m10 * v.x + c.m11 * v.y + c.m12 * v.z + c.m13;
            float w = c.m30 * v.x + c.m31 * v.y + c.m32 * v.z + c.m33;
            if (w == 0f) w = 1f;
            return new Vector3((x / w + 1f) / 2f, (y / w + 1f) / 2f, -v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            var inv = projectionMatrix.inverse;
            float nx = p.x * 2f - 1f, ny = p.y * 2f - 1f;
            Vector3 dir;
            if (orthographic) { var q = inv.MultiplyPoint(new Vector3(nx, ny, 0f)); dir = new Vector3(q.x, q.y, -p.z); }
            else { var q = inv.MultiplyPoint(new Vector3(nx, ny, 1f)); dir = q.z != 0f ? q * (-p.z / q.z) : q; }
            return worldToCameraMatrix.inverse.MultiplyPoint3x4(dir);
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); return new Vector3(rect.x * Screen.width + v.x * pixelWidth, rect.y * Screen.height + v.y * pixelHeight, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3((p.x - rect.x * Screen.width) / pixelWidth, (p.y - rect.y * Screen.height) / pixelHeight, p.z); }
        public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(rect.x * Screen.width + p.x * pixelWidth, rect.y * Screen.height + p.y * pixelHeight, p.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
        public Ray ViewportPointToRay(Vector3 p)
        {
            var near = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            var far = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1f));
            return new Ray(orthographic ? near : transform.position, far - near);
        }
        public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
    }

    public struct AnimatorStateInfo
    {
        internal float time;
        internal string name, tag;
        public float normalizedTime { get { return time; } }
        /// <summary>
        /// length, both hashes and loop are fixed values here, unlike Unity, which reports the
        /// playing state's own. Only normalizedTime, IsName and IsTag reflect the state.
        /// </summary>
        public float length { get { return 0f; } }
        public int fullPathHash { get { return 0; } }
        public int shortNameHash { get { return 0; } }
        public bool loop { get { return false; } }
        public bool IsName(string name) { return name != null && name == this.name; }
        public bool IsTag(string tag) { return tag != null && tag == this.tag; }
    }

    public class RuntimeAnimatorController : Object { }

    // A state of the controller a prefab's animator had, in its plainest form (`Animator.states` in a prefab file): `length` seconds
    // (0: it holds), then `next`; a set `trigger` enters it (where its `when`, "PARAM VALUE", matches that integer parameter);
    // `startEvent` and `endEvent` ("Method" or "Method ARG") are its animation events, sent to the animator's object.
    // A state with a `when` and no `trigger` is entered from the first state once that parameter (integer or bool) holds the value.
    [Serializable]
    public class AnimatorControllerState
    {
        public string name = "", tag = "", trigger = "", when = "", next = "", startEvent = "", endEvent = "";
        public float length = 1f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        // No controller: each trigger or play enters a state of a second that runs on the frame clock.
        float stateStart = Time.time;
        void Enter() { stateStart = Time.time; }
        // With states: the first plays once the animator's object is active, and the engine steps them each frame after Update.
        public AnimatorControllerState[] states = new AnimatorControllerState[0];
        AnimatorControllerState current;
        string pendingTrigger;
        bool ended;
        static readonly List<Animator> stepped = new List<Animator>();
        public Animator() { stepped.Add(this); }
        internal static void Track(Animator clone) { stepped.Add(clone); }
        internal static void ResetAll() { stepped.Clear(); }
        internal static void StepAll()
        {
            stepped.RemoveAll(a => a.destroyed);
            foreach (var a in stepped.ToArray()) if (a.states.Length > 0 && a.enabled && a.go != null && !a.go.IsAsset && a.go.activeInHierarchy) a.Step();
        }
        void Step()
        {
            if (current == null) { EnterState(states[0]); return; }
            var triggered = pendingTrigger == null ? null : states.FirstOrDefault(s => s.trigger == pendingTrigger && (s.when == "" || Holds(s.when)));
            pendingTrigger = null;
            if (triggered == null && current == states[0]) triggered = states.FirstOrDefault(s => s.trigger == "" && s.when != "" && Holds(s.when));
            if (triggered != null) { EnterState(triggered); return; }
            if (ended || current.length <= 0f || (Time.time - stateStart) * speed < current.length) return;
            ended = true;
            Fire(current.endEvent);
            var next = states.FirstOrDefault(s => s.name == current.next);
            if (next != null) EnterState(next);
        }
        bool Holds(string when) { string[] w = when.Split(' '); return (parameters.TryGetValue(w[0], out var v) ? v : 0).ToString() == w[1]; }
        void EnterState(AnimatorControllerState state) { current = state; ended = false; Enter(); Fire(state.startEvent); }
        void Fire(string animationEvent)
        {
            if (string.IsNullOrEmpty(animationEvent)) return;
            string[] call = animationEvent.Split(' ');
            if (call.Length > 1) gameObject.SendMessage(call[0], int.Parse(call[1]));
            else gameObject.SendMessage(call[0]);
        }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) && v is int i ? i : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out var v) && v is float f ? f : 0f; }
        public void SetTrigger(string name) { parameters[name] = true; if (states.Length > 0) pendingTrigger = name; else Enter(); }
        public void ResetTrigger(string name) { parameters[name] = false; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { time = (Time.time - stateStart) * speed / (current != null && current.length > 0f ? current.length : 1f), name = current?.name, tag = current?.tag }; }
        /// <summary>
        /// The Play and CrossFade overloads ignore the state name, layer, start time and fade, and
        /// only restart the state clock, where Unity switches to the named state.
        /// </summary>
        public void Play(string stateName) { Enter(); }
        public void Play(string stateName, int layer) { Enter(); }
        public void Play(string stateName, int layer, float normalizedTime) { Enter(); }
        public void CrossFade(string stateName, float transitionDuration) { Enter(); }
        public void Rebind() { }
        /// <summary>
        /// Gives .NET's string hash, not the value Unity's StringToHash computes. On .NET that hash
        /// can differ between runs, so it only matches hashes made by this method in the same
        /// process.
        /// </summary>
        public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }
    }

    public class AnimationClip : Object
    {
        public WrapMode wrapMode { get; set; }
        public float length { get; set; }
        public float frameRate { get; set; } = 30f;
        public bool legacy { get; set; } = true;
    }

    public class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        // A played state runs on the frame clock (a clip without a length lasts a second); it keeps counting past 1 as Unity's does.
        internal float playedAt = -1f;
        float normalized;
        public float normalizedTime
        {
            get { return playedAt < 0f ? normalized : normalized + (Time.time - playedAt) * speed / (length > 0f ? length : 1f); }
            set { normalized = value; if (playedAt >= 0f) playedAt = Time.time; }
        }
        internal void Run() { normalized = 0f; playedAt = Time.time; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public WrapMode wrapMode { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public int layer { get; set; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        /// <summary>
        /// Always false here, even right after Play, unlike Unity, which reports whether a clip is
        /// playing. IsPlaying below does the same.
        /// </summary>
        public bool isPlaying { get { return false; } }
        public AnimationState this[string name]
        {
            get
            {
                if (name == null) return null;
                // An unknown name creates and keeps a new state instead of giving null as Unity
                // does. GetClipCount and enumeration therefore also count names that were only
                // looked up.
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
                return s;
            }
        }
        /// <summary>
        /// The parameterless and PlayMode overloads do nothing and give true, whereas Unity plays
        /// the default clip and gives false when it can't.
        /// </summary>
        public bool Play() { return true; }
        public bool Play(string animation) { this[animation]?.Run(); return true; }
        public bool Play(PlayMode mode) { return true; }
        public bool Play(string animation, PlayMode mode) { return true; }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { }
        public AnimationState PlayQueued(string animation) { return this[animation]; }
        public AnimationState PlayQueued(string animation, QueueMode queue) { return this[animation]; }
        public AnimationState CrossFadeQueued(string animation) { return this[animation]; }
        /// <summary>
        /// Stop does nothing here, so a state started by Play keeps advancing its normalizedTime.
        /// </summary>
        public void Stop() { }
        public void Stop(string name) { }
        public void Sample() { }
        public bool IsPlaying(string name) { return false; }
        public void AddClip(AnimationClip clip, string newName) { this[newName].clip = clip; }
        public int GetClipCount() { return states.Count; }
        public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
    }

    public struct Keyframe
    {
        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
        public Keyframe(float time, float value) : this() { this.time = time; this.value = value; }
        public Keyframe(float time, float value, float inTangent, float outTangent) : this() { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys { get; set; }
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }
        public AnimationCurve() { keys = new Keyframe[0]; }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public int length { get { return keys.Length; } }
        public Keyframe this[int index] { get { return keys[index]; } }
        /// <summary>
        /// Interpolates linearly between neighbouring keys and ignores tangents and both wrap
        /// modes, whereas Unity's curve is a spline shaped by the tangents. For example, keys (0,0)
        /// and (2,10) give 5 at time 1 and 10 at any time past 2.
        /// </summary>
        public float Evaluate(float time)
        {
            var k = keys;
            if (k == null || k.Length == 0) return 0f;
            if (time <= k[0].time) return k[0].value;
            for (int i = 1; i < k.Length; i++)
                if (time <= k[i].time)
                {
                    float span = k[i].time - k[i - 1].time;
                    return span <= 0f ? k[i].value : Mathf.LerpUnclamped(k[i - 1].value, k[i].value, (time - k[i - 1].time) / span);
                }
            return k[k.Length - 1].value;
        }
        public int AddKey(float time, float value) { var l = keys.ToList(); l.Add(new Keyframe(time, value)); keys = l.OrderBy(x => x.time).ToArray(); return Array.FindIndex(keys, x => x.time == time); }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) { return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd)); }
        /// <summary>
        /// Gives the same straight line as Linear, whereas Unity's EaseInOut starts and ends with
        /// flat tangents.
        /// </summary>
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) { return Linear(timeStart, valueStart, timeEnd, valueEnd); }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Length is fixed at 0 here, so AudioSource.isPlaying is true after Play only while the
        /// source loops, unlike Unity, where a played clip runs for its length.
        /// </summary>
        public float length { get { return 0f; } }
        public int samples { get { return 0; } }
        public int channels { get { return 1; } }
        public int frequency { get { return 44100; } }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public bool isPlaying { get { return playing && clip != null && (loop || clip.length > 0f); } }
        public void Play() { playing = true; }
        public void Play(ulong delay) { playing = true; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        public void UnPause() { playing = true; }
        /// <summary>
        /// One-shots do nothing. Unity's PlayClipAtPoint also creates a temporary object in the
        /// scene, which never appears here.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Bounds bounds { get { return Physics.BoundsOf(this); } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
    }
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            collisionFlags = Physics.StandOnGround(this, motion);
            isGrounded = (collisionFlags & CollisionFlags.Below) != 0;
            return collisionFlags;
        }
        /// <summary>
        /// Moves by speed times deltaTime including its y part and gives false, whereas Unity's
        /// SimpleMove ignores y, applies gravity and gives whether the controller is grounded.
        /// </summary>
        public bool SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime); return false; }
    }
    public class ControllerColliderHit
    {
        public CharacterController controller { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Vector3 moveDirection { get; internal set; }
        public float moveLength { get; internal set; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader with that name, where Unity gives null for a shader it can't
        /// find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { if (source != null) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; } }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public int renderQueue { get; set; } = 2000;
        public void SetColor(string propertyName, Color c) { props[propertyName] = c; if (propertyName == "_Color") color = c; }
        public Color GetColor(string propertyName) { return props.TryGetValue(propertyName, out var v) && v is Color c ? c : (propertyName == "_Color" ? color : Color.white); }
        public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
        public float GetFloat(string propertyName) { return props.TryGetValue(propertyName, out var v) && v is float f ? f : 0f; }
        public void SetInt(string propertyName, int value) { props[propertyName] = value; }
        public void SetTexture(string propertyName, Texture t) { props[propertyName] = t; if (propertyName == "_MainTex") mainTexture = t; }
        public Texture GetTexture(string propertyName) { return props.TryGetValue(propertyName, out var v) ? v as Texture : (propertyName == "_MainTex" ? mainTexture : null); }
        /// <summary>
        /// Always true here, whereas Unity checks the shader for the property.
        /// </summary>
        public bool HasProperty(string propertyName) { return true; }
    }

    public class Renderer : Component
    {
        Material[] mats;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Always false here, where Unity reports whether any camera renders the object.
        /// </summary>
        public bool isVisible { get { return false; } }
        public int sortingOrder { get; set; }
        public Material sharedMaterial { get { return sharedMaterials.Length > 0 ? mats[0] : null; } set { mats = new[] { value }; } }
        public Material[] sharedMaterials { get { return mats ?? (mats = new[] { new Material((Shader)null) { name = "Default-Material" } }); } set { mats = value ?? new Material[0]; } }
        /// <summary>
        /// Gives the shared material itself, whereas Unity's material and materials make an
        /// instance per renderer on first access. Here, changing it changes every user of that
        /// material.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class Sprite : Object { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public bool isPlaying { get { return playing; } }
        public bool isStopped { get { return !playing; } }
        /// <summary>
        /// No particles are ever simulated, so particleCount is 0 and IsAlive gives false even
        /// while isPlaying is true, unlike Unity.
        /// </summary>
        public int particleCount { get { return 0; } }
        public void Play() { playing = true; }
        public void Play(bool withChildren) { playing = true; }
        public void Stop() { playing = false; }
        public void Stop(bool withChildren) { playing = false; }
        public void Pause() { playing = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public bool IsAlive() { return false; }
        public bool IsAlive(bool withChildren) { return false; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
    }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public class Texture2D : Texture
    {
        byte[] data;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// Only stores the bytes, which EncodeToPNG gives back. Width and height stay unchanged,
        /// whereas Unity decodes the image and resizes the texture to it.
        /// </summary>
        public bool LoadImage(byte[] data) { this.data = data; return true; }
        public byte[] EncodeToPNG() { return data ?? new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }; }
        /// <summary>
        /// Pixels aren't stored: GetPixel gives clear for any coordinate and SetPixel is ignored,
        /// unlike Unity.
        /// </summary>
        public Color GetPixel(int x, int y) { return Color.clear; }
        public void SetPixel(int x, int y, Color color) { }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Resize(int width, int height) { this.width = width; this.height = height; }
    }

    public class TextAsset : Object
    {
        byte[] data = new byte[0];
        public TextAsset() { }
        internal TextAsset(string name, byte[] bytes) { this.name = name; data = bytes ?? new byte[0]; }
        public byte[] bytes { get { return data; } }
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }

    public class AssetBundle : Object
    {
        public Object mainAsset { get { return null; } }
        public Object LoadAsset(string name) { return Resources.Placeholder(name, typeof(GameObject)); }
        public Object LoadAsset(string name, Type type) { return Resources.Placeholder(name, type); }
        public T LoadAsset<T>(string name) where T : Object { return (T)Resources.Placeholder(name, typeof(T)); }
        public Object Load(string name) { return LoadAsset(name); }
        public Object Load(string name, Type type) { return LoadAsset(name, type); }
        /// <summary>
        /// Always false and mainAsset is null, whereas Unity's bundle reports its own contents.
        /// </summary>
        public bool Contains(string name) { return false; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    // The Android bridge: a call does nothing and returns the type's default, unless a class of the Java class's full name
    // (a vendor SDK's stand-in) has a public static method of that name and number of arguments, which it then calls.
    public class AndroidJavaObject : IDisposable
    {
        readonly Type native;
        public AndroidJavaObject(string className, params object[] args)
        {
            native = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className ?? "", false)).FirstOrDefault(t => t != null);
        }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { CallStatic<object>(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args)
        {
            var m = native?.GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            object r = m?.Invoke(null, args);
            return r is T t ? t : default(T);
        }
        public T Get<T>(string fieldName) { return default(T); }
        public void Set<T>(string fieldName, T val) { }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void SetStatic<T>(string fieldName, T val) { }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
