// Stand-in for Unity's built-in components and assets: renderers, meshes, materials, textures,
// sprites, particles, lights, audio, the camera (a fixed top-down projection for screen points
// and rays) and the Animator (parameters kept; clips play and call their AnimationEvents).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Material(Shader shader) => this.shader = shader;
        public Material(Material source)
        {
            shader = source.shader;
            foreach (var pair in source.values)
                values[pair.Key] = pair.Value;
            name = source.name;
        }
        public Shader shader { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public void SetTextureOffset(string name, Vector2 value) => values[name + "_ST"] = value;
        public void SetColor(string name, Color value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class RenderTexture : Texture { }
    public class Sprite : Object { }

    public class GUISkin : ScriptableObject { }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public void CombineMeshes(CombineInstance[] combine)
        {
            vertices = combine.SelectMany(c => c.mesh.vertices.Select(v => c.transform.MultiplyPoint3x4(v))).ToArray();
            var tris = new List<int>();
            int offset = 0;
            foreach (CombineInstance c in combine)
            {
                tris.AddRange(c.mesh.triangles.Select(t => t + offset));
                offset += c.mesh.vertices.Length;
            }
            triangles = tris.ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        public bool enabled { get; set; } = true;
        public Material material
        {
            // Unlike Unity, which gives each renderer its own copy of the shared material on first
            // access, this returns the stored material itself and only makes a new material with
            // no shader when none is set.
            get
            {
                if (mats.Length == 0 || mats[0] == null)
                    mats = new[] { new Material((Shader)null) };
                return mats[0];
            }
            set => mats = new[] { value };
        }
        public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public void SetPositions(Vector3[] positions)
        {
            positionCount = positions.Length;
            Array.Copy(positions, points, positions.Length);
        }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        /// <summary>
        /// Nothing is played and nothing is heard.
        /// </summary>
        public void Play() { }
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public struct MinMaxCurve
    {
        public float constant;
        public MinMaxCurve(float constant) => this.constant = constant;
        public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
    }

    public class ParticleSystem : Component
    {
        float durationValue = 5f;
        MinMaxCurve speed = 5f, size = 1f;
        float shapeAngle = 25f;

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) => this.ps = ps;
            public float duration { get => ps.durationValue; set => ps.durationValue = value; }
            public MinMaxCurve startSpeed { get => ps.speed; set => ps.speed = value; }
            public MinMaxCurve startSize { get => ps.size; set => ps.size = value; }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem ps;
            internal ShapeModule(ParticleSystem ps) => this.ps = ps;
            public float angle { get => ps.shapeAngle; set => ps.shapeAngle = value; }
        }

        public MainModule main => new MainModule(this);
        public ShapeModule shape => new ShapeModule(this);
        /// <summary>
        /// Play and Stop do nothing, and no particles are emitted.
        /// </summary>
        public void Play(bool withChildren = true) { }
        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting) { }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// When no camera carries the MainCamera tag, this falls back to any live camera, whereas
        /// Unity then returns null.
        /// </summary>
        public static Camera main => Engine.FindObjects(typeof(Camera), false).Cast<Camera>().OrderBy(c => c.CompareTag("MainCamera") ? 0 : 1).FirstOrDefault();
        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 10f;
        float PixelsPerUnit => Screen.height / (2f * orthographicSize);
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        /// <summary>
        /// The projection always looks straight down from the camera's position and ignores its
        /// rotation and fieldOfView, so every ray points along Vector3.down, unlike Unity's camera
        /// projection.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 screen)
        {
            Vector3 p = transform.position;
            var origin = new Vector3(p.x + (screen.x - Screen.width / 2f) / PixelsPerUnit, p.y, p.z + (screen.y - Screen.height / 2f) / PixelsPerUnit);
            return new Ray(origin, Vector3.down);
        }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 p = transform.position;
            return new Vector3((world.x - p.x) * PixelsPerUnit + Screen.width / 2f, (world.z - p.z) * PixelsPerUnit + Screen.height / 2f, p.y - world.y);
        }
    }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
        public float length { get; set; } = 1f;
        public AnimationEvent[] events => eventList.ToArray();
        public void AddEvent(AnimationEvent e) => eventList.Add(e);
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        static readonly List<Animator> animators = new List<Animator>();
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        AnimationClip current;
        float clipTime;
        bool wasLive;

        public Animator() => animators.Add(this);

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public float speed { get; set; } = 1f;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name)
                    hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        /// <summary>
        /// Unlike Unity, where a trigger only feeds the state machine's transitions, here a trigger
        /// also jumps straight to a clip whose name matches it, and bools, floats and integers are
        /// only stored and never change the playing clip.
        /// </summary>
        public void SetTrigger(string name)
        {
            parameters[StringToHash(name)] = true;
            Play(name);
        }
        public void SetTrigger(int id)
        {
            parameters[id] = true;
            Play(id);
        }
        public void ResetTrigger(int id) => parameters.Remove(id);
        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => parameters[id] = value;
        public void SetFloat(string name, float value) => parameters[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => parameters[id] = value;
        public void SetInteger(int id, int value) => parameters[id] = value;

        AnimationClip[] Clips => runtimeAnimatorController?.animationClips ?? new AnimationClip[0];

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateHash, int layer = -1, float normalizedTime = 0f)
        {
            AnimationClip clip = Clips.FirstOrDefault(c => StringToHash(c.name) == stateHash);
            if (clip == null)
                return;
            current = clip;
            clipTime = normalizedTime * clip.length;
            Fire(clipTime - 1e-6f, clipTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
            => new AnimatorStateInfo { length = current?.length ?? 0f };
        // States switch at once here, so there is never a transition or a next state.
        public bool IsInTransition(int layer) => false;
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => default;

        /// <summary>Evaluates the animator now: moves the current clip on by deltaTime.</summary>
        public void Update(float deltaTime)
        {
            if (current == null)
                return;
            float from = clipTime;
            clipTime += deltaTime * speed;
            Fire(from, clipTime);
        }

        void Fire(float from, float to)
        {
            foreach (AnimationEvent e in current.events)
            {
                if (e.time > from && e.time <= to)
                {
                    foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
                        if (mb.running)
                            Engine.Send(mb, e.functionName);
                    if (current == null)
                        return;
                }
            }
        }

        void Tick(float dt)
        {
            bool live = !isDestroyed && enabled && gameObject.activeInHierarchy;
            if (live && !wasLive && Clips.Length > 0)
            {
                wasLive = true;
                current = null;
                Play(Clips[0].name);
                return;
            }
            wasLive = live;
            if (live)
                Update(dt);
        }

        internal static void TickAll(float dt)
        {
            animators.RemoveAll(a => a.isDestroyed);
            foreach (Animator a in animators.ToArray())
                if (a.owner != null)
                    a.Tick(dt);
        }
    }
}
