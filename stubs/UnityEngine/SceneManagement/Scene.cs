// Stand-in for UnityEngine.SceneManagement (Unity engine): Scene, a handle on a loaded (or loading) scene.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        readonly int handleValue;

        internal Scene(int handle) { handleValue = handle; }

        internal SceneData Data { get { return SceneRegistry.Get(handleValue); } }
        public string name { get { return Data?.Name; } }
        public string path { get { return Data?.Path ?? ""; } }
        public bool isLoaded { get { var d = Data; return d != null && d.State == SceneState.Loaded; } }

        public bool IsValid() { var d = Data; return d != null && d.State != SceneState.Unloaded; }

        public GameObject[] GetRootGameObjects()
        {
            var list = new List<GameObject>();
            GetRootGameObjects(list);
            return list.ToArray();
        }

        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            // A scene that is not loaded still gives its roots here, and none when unknown; Unity
            // throws ArgumentException for a scene that is not loaded.
            var d = Data;
            if (d != null)
                foreach (var go in d.Roots)
                    if (!go.destroyed) rootGameObjects.Add(go);
        }

        public static bool operator ==(Scene a, Scene b) { return a.handleValue == b.handleValue; }
        public static bool operator !=(Scene a, Scene b) { return a.handleValue != b.handleValue; }
        public override bool Equals(object other) { return other is Scene s && s.handleValue == handleValue; }
        public override int GetHashCode() { return handleValue; }
        public override string ToString() { return name ?? ""; }
    }
}
