// Stand-in for the Unity engine: UnityEngine.Events and UnityEngine.SceneManagement.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => Engine.activeScene;
        /// <summary>
        /// A name not in Scenes becomes index -1, reported next frame; Unity also accepts a scene
        /// path.
        /// </summary>
        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(Engine.Scenes, sceneName));
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        internal static void RaiseLoaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        internal static void ClearLoaded() => sceneLoaded = null;
    }
}
