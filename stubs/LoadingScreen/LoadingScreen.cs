// Stand-in for Michsky's Loading Screen Studio (Michsky.LSS): LoadScene shows a loading screen
// object that loads the scene, then raises its onFinishEvents once the new scene has started.
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace Michsky.LSS
{
    public class LoadingScreenManager : MonoBehaviour
    {
        public void LoadScene(string sceneName)
        {
            var go = new GameObject("Loading Screen");
            DontDestroyOnLoad(go);
            go.AddComponent<LoadingScreen>().sceneName = sceneName;
        }
    }

    public class LoadingScreen : MonoBehaviour
    {
        public UnityEvent onFinishEvents = new UnityEvent();
        internal string sceneName;

        void Start() => StartCoroutine(Load());

        IEnumerator Load()
        {
            SceneManager.LoadScene(sceneName);
            // Two frames: the new scene's objects wake and run Start before the finish events.
            yield return null;
            yield return null;
            onFinishEvents.Invoke();
            Destroy(gameObject);
        }
    }
}
