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
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get; set; }
        public int renderQueue { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public void SetTextureOffset(string name, Vector2 value) => values[name + "_ST"] = value;
        static string Key(int id) => "#" + id;
        public void SetColor(string name, Color value) => values[name] = value;
        public void SetColor(int id, Color value) => values[Key(id)] = value;
        public Color GetColor(string name) => values.TryGetValue(name, out object v) ? (Color)v : Color.white;
        public Color GetColor(int id) => GetColor(Key(id));
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetFloat(int id, float value) => values[Key(id)] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0f;
        public float GetFloat(int id) => GetFloat(Key(id));
        public void SetInt(string name, int value) => values[name] = (float)value;
        public bool HasProperty(string name) => true;
        public void EnableKeyword(string keyword) => values["kw:" + keyword] = 1f;
        public void DisableKeyword(string keyword) => values.Remove("kw:" + keyword);
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
        public void Release() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public class GUISkin : ScriptableObject { }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Bounds bounds { get; set; }
        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
        }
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
            RecalculateBounds();
        }

        public void RecalculateBounds()
        {
            if (vertices.Length == 0)
                return;
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices)
                b.Encapsulate(v);
            bounds = b;
        }
        public void RecalculateNormals()
        {
            normals = vertices.Select(_ => Vector3.up).ToArray();
            RecalculateBounds();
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
        public Mesh mesh { get => sharedMesh ??= new Mesh(); set => sharedMesh = value; }
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get => mats.FirstOrDefault(); set => mats = new[] { value }; }
        public Material material
        {
            get
            {
                if (mats.Length == 0 || mats[0] == null)
                    mats = new[] { new Material((Shader)null) };
                return mats[0];
            }
            set => mats = new[] { value };
        }
        public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public float widthMultiplier { get; set; } = 1f;
        public bool useWorldSpace { get; set; } = true;
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
        public void SetPositions(Vector3[] positions)
        {
            positionCount = positions.Length;
            Array.Copy(positions, points, positions.Length);
        }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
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
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public struct MinMaxCurve
    {
        public float constant;
        public MinMaxCurve(float constant) => this.constant = constant;
        public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
    }

    public struct MinMaxGradient
    {
        public Color color;
        public MinMaxGradient(Color color) => this.color = color;
        public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
    }

    public class ParticleSystem : Component
    {
        float durationValue = 5f;
        MinMaxCurve speed = 5f, size = 1f, lifetime = 5f;
        MinMaxGradient colour = Color.white;
        float shapeRadius = 1f, shapeAngle = 25f;
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public int particleCount { get; private set; }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) => this.ps = ps;
            public float duration { get => ps.durationValue; set => ps.durationValue = value; }
            public MinMaxCurve startSpeed { get => ps.speed; set => ps.speed = value; }
            public MinMaxCurve startSize { get => ps.size; set => ps.size = value; }
            public MinMaxCurve startLifetime { get => ps.lifetime; set => ps.lifetime = value; }
            public MinMaxGradient startColor { get => ps.colour; set => ps.colour = value; }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem ps;
            internal ShapeModule(ParticleSystem ps) => this.ps = ps;
            public float radius { get => ps.shapeRadius; set => ps.shapeRadius = value; }
            public float angle { get => ps.shapeAngle; set => ps.shapeAngle = value; }
        }

        public MainModule main => new MainModule(this);
        public ShapeModule shape => new ShapeModule(this);
        public void Play(bool withChildren = true) => ForTree(withChildren, p => p.isPlaying = true);
        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
            => ForTree(withChildren, p => p.isPlaying = false);
        public void Pause(bool withChildren = true) => ForTree(withChildren, p => p.isPlaying = false);
        public void Clear(bool withChildren = true) => ForTree(withChildren, p => p.particleCount = 0);
        public void Emit(int count) => particleCount += count;

        void ForTree(bool withChildren, Action<ParticleSystem> action)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
                action(p);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.FindObjects(typeof(Camera), false).Cast<Camera>().OrderBy(c => c.CompareTag("MainCamera") ? 0 : 1).FirstOrDefault();
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 10f;
        float PixelsPerUnit => Screen.height / (2f * orthographicSize);
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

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
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Ray ray = ScreenPointToRay(screen);
            return ray.GetPoint(screen.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            Vector3 s = WorldToScreenPoint(world);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public string stringParameter { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public AnimationEvent[] events { get => eventList.ToArray(); set { eventList.Clear(); eventList.AddRange(value); } }
        public void AddEvent(AnimationEvent e) => eventList.Add(e);
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool IsName(string name) => stateName == name;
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
        public void ResetTrigger(string name) => parameters.Remove(StringToHash(name));
        public void ResetTrigger(int id) => parameters.Remove(id);
        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => parameters[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => parameters.TryGetValue(id, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => parameters[id] = value;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => parameters.TryGetValue(id, out object v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => parameters[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => parameters[id] = value;
        public int GetInteger(string name) => parameters.TryGetValue(StringToHash(name), out object v) && v is int i ? i : 0;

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
            => new AnimatorStateInfo { stateName = current?.name, length = current?.length ?? 0f, normalizedTime = current == null ? 0f : clipTime / Mathf.Max(current.length, 1e-5f) };

        void Fire(float from, float to)
        {
            foreach (AnimationEvent e in current.events)
            {
                if (e.time > from && e.time <= to)
                {
                    object arg = e.objectReferenceParameter ?? (e.stringParameter != null ? e.stringParameter : (object)null);
                    foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
                        if (mb.running)
                            Engine.Send(mb, e.functionName, arg ?? e.floatParameter);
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
            if (!live || current == null)
                return;
            float from = clipTime;
            clipTime += dt * speed;
            AnimationClip clip = current;
            Fire(from, clipTime);
            if (clip == current && clip.wrapMode == WrapMode.Loop && clipTime >= clip.length && clip.length > 0f)
            {
                clipTime -= clip.length;
                Fire(-1e-6f, clipTime);
            }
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
