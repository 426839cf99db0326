// Stand-in for UnityEngine.SceneManagement (Unity engine): SceneManager. A scene is built by the builder the player registered
// for its name (Runtime.RegisterScene); loads and unloads happen at the start of the next frame, as in Unity.
using System;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static void ResetEvents()
        {
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
        }

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode) { sceneLoaded?.Invoke(scene, mode); }
        internal static void RaiseUnloaded(Scene scene) { sceneUnloaded?.Invoke(scene); }
        internal static void RaiseActiveChanged(Scene previous, Scene next) { activeSceneChanged?.Invoke(previous, next); }

        // the DontDestroyOnLoad scene not counted
        public static int sceneCount { get { return SceneRegistry.ListedScenes().Count; } }

        public static Scene GetSceneAt(int index)
        {
            var list = SceneRegistry.ListedScenes();
            if (index < 0 || index >= list.Count) throw new ArgumentException("Invalid scene index " + index);
            return new Scene(list[index].Handle);
        }

        public static Scene GetActiveScene() { return SceneRegistry.Active != null ? new Scene(SceneRegistry.Active.Handle) : default(Scene); }

        public static bool SetActiveScene(Scene scene)
        {
            var d = scene.Data;
            if (d == null || d.State != SceneState.Loaded || d.IsDontDestroyOnLoad) return false;
            SceneRegistry.SetActive(d);
            return true;
        }

        public static Scene GetSceneByName(string name)
        {
            foreach (var d in SceneRegistry.ListedScenes())
                if (d.Name == name || d.Path == name) return new Scene(d.Handle);
            return default(Scene);
        }

        public static Scene CreateScene(string sceneName) { return new Scene(SceneRegistry.Create(sceneName).Handle); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { SceneRegistry.QueueLoad(sceneName, mode, null); }

        /// <summary>
        /// Unity also has LoadSceneAsync(string), which loads in Single mode, but this stub offers
        /// only the overload that takes an explicit mode.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            SceneRegistry.QueueLoad(sceneName, mode, op);
            return op;
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            var d = scene.Data;
            if (go == null || d == null || d.State != SceneState.Loaded) throw new ArgumentException("MoveGameObjectToScene: the object or the scene is invalid.");
            if (go.transform.parent != null) throw new ArgumentException("Gameobject is not a root in a scene");
            Engine.MoveRootToScene(go, d);
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene) { return SceneRegistry.QueueUnload(scene.Data); }
    }
}
