// Stand-in for the Unity engine, not the engine: scene loading. The host builds a scene's objects
// when sceneLoaded is raised, as a scene file would.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public struct LoadSceneParameters
    {
        public LoadSceneMode loadSceneMode;

        public LoadSceneParameters(LoadSceneMode mode) => loadSceneMode = mode;
    }

    public static class SceneManager
    {
        static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static Scene LoadScene(string sceneName, LoadSceneParameters parameters)
        {
            foreach (GameObject g in GameObject.all.ToArray()) Object.Destroy(g);
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, parameters.loadSceneMode);
            return active;
        }
    }
}
