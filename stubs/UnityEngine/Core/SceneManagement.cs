// Stand-in for UnityEngine.SceneManagement: scenes are builders that play/ registers by name;
// loading one destroys the leaving scene's objects (not the DontDestroyOnLoad ones) and runs the
// builder, then wakes what it built as a loaded scene would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public class Scene
    {
        internal static readonly Scene DontDestroy = new Scene { name = "DontDestroyOnLoad", buildIndex = -1 };
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<string> buildOrder = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Scene> loaded = new List<Scene> { new Scene { name = "", buildIndex = -1, isLoaded = true } };
        static readonly List<(string name, LoadSceneMode mode)> pending = new List<(string, LoadSceneMode)>();
        static Scene active = loaded[0];

        /// <summary>Adds a scene to the build: play/ registers each scene's builder in build order.</summary>
        public static void Register(string name, Action build)
        {
            if (!buildOrder.Contains(name))
                buildOrder.Add(name);
            builders[name] = build;
        }

        internal static void Reset()
        {
            pending.Clear();
            loaded.Clear();
            loaded.Add(active = new Scene { name = "", buildIndex = -1, isLoaded = true });
        }

        public static int sceneCount => loaded.Count;
        public static Scene GetSceneAt(int index) => loaded[index];
        public static Scene GetActiveScene() => active;

        /// <summary>
        /// A build index outside the registered list throws here, while Unity logs an error and
        /// loads nothing.
        /// </summary>
        public static void LoadScene(int buildIndex) => LoadScene(buildOrder[buildIndex]);
        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!builders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pending.Add((name, mode));
            // Outside a frame the load happens at once, whereas Unity always finishes a LoadScene
            // call on the next frame.
            if (!Engine.inFrame)
                ProcessPending();
        }

        internal static void ProcessPending()
        {
            while (pending.Count > 0)
            {
                var (name, mode) = pending[0];
                pending.RemoveAt(0);
                Load(name, mode);
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in Engine.Live())
                    if (go.transform.parent == null && go.scene != Scene.DontDestroy && !go.isAsset)
                        Engine.DestroyNow(go);
                foreach (Scene s in loaded)
                    s.isLoaded = false;
                loaded.Clear();
            }
            var scene = new Scene { name = name, buildIndex = buildOrder.IndexOf(name), isLoaded = true };
            loaded.Add(scene);
            Scene previous = active;
            active = scene;
            Engine.Build(builders[name]);
            if (mode == LoadSceneMode.Additive && previous.isLoaded)
                active = previous;
        }
    }
}
