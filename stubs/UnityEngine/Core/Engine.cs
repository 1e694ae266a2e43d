// Stand-in for Unity's player loop: lifecycle messages found by reflection, fixed steps of
// 0.02 s, coroutines and their yield instructions, end-of-frame Destroy, and Time.
// Engine is the stand-in's own entry point: play/ and the tests call Engine.Frame/Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public const float FrameTime = 0.02f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Action<float>> tickers = new List<Action<float>>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<MethodInfo, int> paramCounts = new Dictionary<MethodInfo, int>();
        static float fixedAccumulator;
        internal static int frame;
        internal static bool inFrame;

        internal static event Action Resetting;

        public static void AddTicker(Action<float> tick) => tickers.Add(tick);
        static List<GameObject> built;

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            built?.Add(go);
        }

        internal static List<GameObject> Live() => objects.Where(g => !g.isDestroyed && !g.isAsset).ToList();

        /// <summary>Runs a scene builder, then wakes what it built, as a loaded scene wakes.</summary>
        public static void Build(Action build)
        {
            List<GameObject> outer = built;
            built = new List<GameObject>();
            try
            {
                build();
            }
            finally
            {
                List<GameObject> made = built;
                built = outer;
                foreach (GameObject go in made)
                    if (!go.isDestroyed && go.transform.parent == null)
                        RefreshTree(go.transform);
            }
        }

        /// <summary>Makes a GameObject tree an asset (a prefab): never awake, never found, only copied.</summary>
        public static T MakeAsset<T>(T prefab) where T : Object
        {
            GameObject go = prefab as GameObject ?? (prefab as Component).gameObject;
            go.assetRoot = true;
            RefreshTree(go.transform);
            return prefab;
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (GameObject go in Live())
            {
                if (!includeInactive && !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    yield return go;
                foreach (Component c in go.components.ToArray())
                    if (!c.isDestroyed && type.IsInstanceOfType(c))
                        yield return c;
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && !m.IsGenericMethod);
                if (found != null)
                    break;
            }
            return methods[(type, name)] = found;
        }

        internal static bool Has(object target, string name) => Method(target.GetType(), name) != null;

        internal static void Send(object target, string name, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null)
                return;
            if (!paramCounts.TryGetValue(m, out int count))
                paramCounts[m] = count = m.GetParameters().Length;
            try
            {
                object result = m.Invoke(target, count == 0 ? null : args.Take(count).ToArray());
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Awake(ScriptableObject so)
        {
            Send(so, "Awake");
            Send(so, "OnEnable");
        }

        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.isDestroyed || mb.gameObject == null || built != null)
                return;
            if (!mb.registered)
            {
                mb.registered = true;
                behaviours.Add(mb);
            }
            if (mb.gameObject.activeInHierarchy && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            bool run = !mb.isDestroyed && mb.enabled && mb.gameObject.activeInHierarchy;
            if (run && !mb.running)
            {
                mb.running = true;
                Send(mb, "OnEnable");
            }
            else if (!run && mb.running)
            {
                mb.running = false;
                Send(mb, "OnDisable");
                if (!mb.gameObject.activeInHierarchy)
                    StopCoroutine(mb, null);
            }
        }

        internal static void RefreshTree(Transform root)
        {
            foreach (MonoBehaviour mb in root.gameObject.GetComponentsInChildren<MonoBehaviour>(true))
                Refresh(mb);
        }

        // Destroy

        internal static void Destroy(Object obj)
        {
            // Destroying a Transform does nothing here, because DestroyNow passes it by without a
            // message, whereas Unity refuses it and logs an error.
            if (obj != null)
                toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject go)
            {
                var tree = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
                go.transform.parent?.children.Remove(go.transform);
                foreach (GameObject g in tree)
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                        Disable(mb);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                        Finish(c);
                    g.isDestroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                    Disable(mb);
                Finish(c);
                c.gameObject.components.Remove(c);
            }
            else if (!(obj is Component))
            {
                Send(obj, "OnDisable");
                Send(obj, "OnDestroy");
                obj.isDestroyed = true;
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.running)
                return;
            mb.running = false;
            Send(mb, "OnDisable");
        }

        static void Finish(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken)
                    Send(mb, "OnDestroy");
                StopCoroutine(mb, null);
            }
            c.isDestroyed = true;
        }

        // Coroutines

        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public Coroutine handle;
            public object wait;
            public float until;
            public int yieldFrame;
            public bool done;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner };
            r.handle = new Coroutine { routine = r };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine handle)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner != owner && !ReferenceEquals(r.owner, owner))
                    continue;
                if (handle == null || r.handle == handle)
                {
                    r.done = true;
                    routines.Remove(r);
                }
            }
        }

        static void Advance(Routine r)
        {
            while (!r.done)
            {
                if (r.owner.isDestroyed)
                {
                    r.done = true;
                    break;
                }
                IEnumerator top = r.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    r.done = true;
                    break;
                }
                if (r.done)
                    break;
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0)
                        r.done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.wait = current;
                r.yieldFrame = frame;
                if (current is WaitForSeconds s)
                    r.until = Time.time + s.seconds;
                break;
            }
            if (r.done)
                routines.Remove(r);
        }

        static void ResumeRoutines(Func<Routine, bool> ready)
        {
            foreach (Routine r in routines.ToArray())
                if (!r.done && ready(r))
                    Advance(r);
        }

        static bool ReadyInUpdate(Routine r)
        {
            switch (r.wait)
            {
                case WaitForFixedUpdate _:
                case WaitForEndOfFrame _:
                    return false;
                case WaitForSeconds _:
                    return Time.time >= r.until - 1e-5f;
                case Coroutine c:
                    return c.routine == null || c.routine.done;
                default:
                    return r.yieldFrame < frame;
            }
        }

        // The player loop

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.running && !mb.isDestroyed)
                    Send(mb, message);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.running && !mb.started && !mb.isDestroyed)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
        }

        /// <summary>One frame of FrameTime real seconds.</summary>
        public static void Frame()
        {
            // Every frame is exactly FrameTime of real time, so deltaTime never varies and is
            // never capped the way Unity caps it with Time.maximumDeltaTime.
            inFrame = true;
            frame++;
            Time.frameCount = frame;
            Time.unscaledDeltaTime = FrameTime;
            Time.realtimeSinceStartup += FrameTime;
            float dt = FrameTime * Time.timeScale;
            fixedAccumulator += dt;
            RunStarts();
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                // Time.time is not moved during fixed steps, so FixedUpdate sees the previous
                // frame's time, whereas in Unity Time.time returns Time.fixedTime inside
                // FixedUpdate.
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                // Routines that wait on WaitForFixedUpdate resume before the physics step here,
                // whereas Unity resumes them after its physics update and collision messages.
                ResumeRoutines(r => r.wait is WaitForFixedUpdate);
                Physics.Step();
            }
            Time.deltaTime = dt;
            Time.time += dt;
            RunStarts();
            Each("Update");
            ResumeRoutines(ReadyInUpdate);
            Animator.TickAll(dt);
            foreach (Action<float> tick in tickers.ToArray())
                tick(dt);
            RunStarts();   // as Unity starts the behaviours added during Update before their first LateUpdate
            Each("LateUpdate");
            ResumeRoutines(r => r.wait is WaitForEndOfFrame);
            EndOfFrame();
            inFrame = false;
            SceneManager.ProcessPending();
        }

        internal static void EndOfFrame()
        {
            behaviours.RemoveAll(mb => mb.isDestroyed);
            foreach (Object obj in toDestroy.ToArray())
            {
                toDestroy.Remove(obj);
                DestroyNow(obj);
            }
        }

        /// <summary>Runs the player loop for the given real seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        /// <summary>Destroys every object and forgets all state: a fresh start for the next run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Live())
                if (go.transform.parent == null)
                    DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            toDestroy.Clear();
            Time.Reset();
            SceneManager.Reset();
            Resetting?.Invoke();
            fixedAccumulator = 0f;
            frame = 0;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float unscaledDeltaTime { get; internal set; } = Engine.FrameTime;
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Any value is accepted, including negative ones, whereas Unity only takes values from 0
        /// to 100 and logs an error otherwise.
        /// </summary>
        public static float timeScale { get; set; } = 1f;

        internal static void Reset()
        {
            time = fixedTime = realtimeSinceStartup = 0f;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal Engine.Routine routine;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Waits in real seconds, so a zero time scale does not hold it: a nested routine
    /// that waits a frame at a time until then.</summary>
    public class WaitForSecondsRealtime : IEnumerator
    {
        readonly float seconds;
        float until = -1f;
        public WaitForSecondsRealtime(float time) => seconds = time;
        public object Current => null;
        public bool MoveNext()
        {
            if (until < 0f)
                until = Time.realtimeSinceStartup + seconds;
            return Time.realtimeSinceStartup < until - 1e-5f;
        }
        public void Reset() => until = -1f;
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// An AsyncOperation carries no progress here, so a routine that yields one resumes on the next
    /// frame like any other yielded value, whereas Unity waits until the operation is finished.
    /// </summary>
    public class AsyncOperation : YieldInstruction { }
}
