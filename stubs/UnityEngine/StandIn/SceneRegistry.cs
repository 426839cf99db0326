// Stand-in for UnityEngine (Unity engine): the scenes behind SceneManager: registered builders, loaded scenes,
// the DontDestroyOnLoad scene and the queue of loads and unloads run at the start of the next frame.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    internal enum SceneState { Loading, Loaded, Unloaded }

    internal sealed class SceneData
    {
        public int Handle;
        public string Name;
        public string Path;
        public int BuildIndex = -1;
        public SceneState State;
        public bool IsDontDestroyOnLoad;
        public readonly List<GameObject> Roots = new List<GameObject>();
    }

    internal static class SceneRegistry
    {
        sealed class PendingOp
        {
            public bool Unload;
            public SceneData Scene;
            public LoadSceneMode Mode;
            public AsyncOperation Op;
        }

        static readonly Dictionary<int, SceneData> all = new Dictionary<int, SceneData>();
        static readonly List<SceneData> listed = new List<SceneData>();
        static readonly List<string> names = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<PendingOp> pending = new List<PendingOp>();
        static readonly List<(AsyncOperation op, int serial)> completing = new List<(AsyncOperation, int)>();
        static SceneData dontDestroy, building;
        static int nextHandle;

        internal static SceneData Active;

        internal static void Reset()
        {
            all.Clear();
            listed.Clear();
            names.Clear();
            builders.Clear();
            pending.Clear();
            completing.Clear();
            dontDestroy = building = Active = null;
        }

        internal static void Register(string name, Action builder)
        {
            if (!names.Contains(name)) names.Add(name);
            builders[name] = builder;
        }

        internal static SceneData Get(int handle) { return handle != 0 && all.TryGetValue(handle, out var d) ? d : null; }

        // in load order, without the DontDestroyOnLoad scene
        internal static List<SceneData> ListedScenes() { return new List<SceneData>(listed); }

        internal static IEnumerable<SceneData> AllLoadedScenes()
        {
            foreach (var d in listed.ToArray()) yield return d;
            if (dontDestroy != null) yield return dontDestroy;
        }

        static SceneData NewScene(string name, SceneState state)
        {
            // Unity takes the build index from the build settings list. Here it is the position in
            // Register's order of first registration, and -1 for a name never registered.
            var d = new SceneData { Handle = ++nextHandle, Name = name, State = state, BuildIndex = names.IndexOf(name) };
            // Unity reads the path from the scene asset's real location. Here a registered name
            // always gets a path under Assets/Scenes built from the name, and an unregistered one
            // gets an empty path.
            d.Path = d.BuildIndex >= 0 ? "Assets/Scenes/" + name + ".unity" : "";
            all[d.Handle] = d;
            return d;
        }

        internal static SceneData Create(string name)
        {
            var d = NewScene(name, SceneState.Loaded);
            d.BuildIndex = -1;
            d.Path = "";
            listed.Add(d);
            return d;
        }

        // the scene being built, else the active scene (an empty one is made if there is none)
        internal static SceneData SceneForNewObject()
        {
            if (building != null) return building;
            if (Active == null) SetActive(Create("Untitled"));
            return Active;
        }

        internal static void SetActive(SceneData d)
        {
            if (d == Active) return;
            var previous = Active;
            Active = d;
            try { SceneManager.RaiseActiveChanged(previous != null ? new Scene(previous.Handle) : default(Scene), d != null ? new Scene(d.Handle) : default(Scene)); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.go;
            if (go == null || go.sceneData == null) return;
            if (dontDestroy == null)
            {
                dontDestroy = NewScene("DontDestroyOnLoad", SceneState.Loaded);
                dontDestroy.IsDontDestroyOnLoad = true;
            }
            Engine.MoveRootToScene(go, dontDestroy);
        }

        internal static void QueueLoad(string name, LoadSceneMode mode, AsyncOperation op)
        {
            var d = NewScene(name, SceneState.Loading);
            listed.Add(d);
            pending.Add(new PendingOp { Scene = d, Mode = mode, Op = op });
        }

        internal static AsyncOperation QueueUnload(SceneData d)
        {
            if (d == null || d.State == SceneState.Unloaded || d.IsDontDestroyOnLoad)
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            if (listed.FindAll(s => s.State == SceneState.Loaded).Count <= 1 && d.State == SceneState.Loaded)
            {
                Debug.LogWarning("Unloading the last loaded scene " + d.Name + " is not supported");
                return null;
            }
            var op = new AsyncOperation();
            pending.Add(new PendingOp { Unload = true, Scene = d, Op = op });
            return op;
        }

        // the player's first scene
        internal static void LoadNow(string name)
        {
            var d = NewScene(name, SceneState.Loading);
            listed.Add(d);
            Build(d, LoadSceneMode.Single);
        }

        // at the start of a frame: completes the loads built last frame, then runs the queued loads and unloads
        internal static void ProcessPending()
        {
            foreach (var c in completing.ToArray())
                if (c.serial < Engine.FrameSerial)
                {
                    completing.Remove(c);
                    c.op.Complete();
                }
            while (pending.Count > 0)
            {
                var p = pending[0];
                if (!p.Unload && p.Op != null && !p.Op.allowSceneActivation)
                {
                    p.Op.progress = 0.9f;
                    break;
                }
                pending.RemoveAt(0);
                if (p.Unload)
                {
                    if (p.Scene.State != SceneState.Unloaded) Unload(p.Scene);
                    p.Op.Complete();
                }
                else
                {
                    if (p.Scene.State == SceneState.Unloaded) continue;
                    Build(p.Scene, p.Mode);
                    if (p.Op != null)
                    {
                        p.Op.progress = 0.9f;
                        completing.Add((p.Op, Engine.FrameSerial));
                    }
                }
            }
        }

        static void Build(SceneData d, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var other in listed.ToArray())
                    if (other != d && other.State == SceneState.Loaded) Unload(other);
            d.State = SceneState.Loaded;
            if (mode == LoadSceneMode.Single || Active == null) SetActive(d);
            var previous = building;
            building = d;
            Engine.BeginDeferAwake();
            try
            {
                if (builders.TryGetValue(d.Name, out var builder)) builder?.Invoke();
            }
            catch (Exception e) { Debug.LogException(e); }
            finally
            {
                Engine.EndDeferAwake();
                building = previous;
            }
            try { SceneManager.RaiseLoaded(new Scene(d.Handle), mode); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void Unload(SceneData d)
        {
            foreach (var root in d.Roots.ToArray()) Engine.DestroyGameObject(root);
            d.Roots.Clear();
            d.State = SceneState.Unloaded;
            listed.Remove(d);
            if (Active == d) SetActive(listed.Find(s => s.State == SceneState.Loaded));
            try { SceneManager.RaiseUnloaded(new Scene(d.Handle)); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
