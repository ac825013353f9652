// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes and the scene-loaded event.
// The host makes and loads scenes with EngineHost.LoadScene.
using System;
using System.Linq;

namespace UnityEngine
{
    internal class SceneData
    {
        internal static SceneData active = new SceneData { name = "" };
        internal string name;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly SceneData data;
        internal Scene(SceneData data) => this.data = data;

        public string name => data?.name;
        /// <summary>False for an asset, which lives in no scene.</summary>
        public bool IsValid() => data != null;
        public GameObject[] GetRootGameObjects()
        {
            SceneData scene = data;
            return Object.loaded.OfType<GameObject>().Where(g => !g.destroyed && g.transform.parent == null && g.sceneData == scene).ToArray();
        }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseLoaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
    }
}
