// Stand-in for UnityEngine (Unity engine): the engine's core inside the stand-in: component lifecycle (Awake/OnEnable/Start/Update...),
// deferred awakening, Destroy, Invoke and the frame loop. Driven by UnityEngine.StandIn.Runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Engine
    {
        // root GameObjects of no scene: assets (prefabs)
        internal static readonly List<GameObject> AssetRoots = new List<GameObject>();
        internal static readonly List<ScriptableObject> ScriptableObjects = new List<ScriptableObject>();

        // incremented at the start of each RunFrame
        internal static int FrameSerial;

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static bool behavioursDirty;
        static int nextSeq;
        static int deferDepth;
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<(Object obj, double due, bool endOfFrame)> destroyQueue = new List<(Object, double, bool)>();
        static readonly List<(MonoBehaviour owner, string method, double due, int serial)> invokes = new List<(MonoBehaviour, string, double, int)>();
        const double Epsilon = 1e-6;

        internal static void Reset()
        {
            // as the player quits: the live objects are disabled and destroyed
            foreach (var scene in SceneRegistry.AllLoadedScenes())
                foreach (var root in scene.Roots.ToArray()) DestroyGameObject(root);
            foreach (var go in AllGameObjects(true)) MarkDestroyed(go);
            foreach (var so in ScriptableObjects) so.destroyed = true;
            AssetRoots.Clear();
            ScriptableObjects.Clear();
            behaviours.Clear();
            pendingAwake.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            deferDepth = 0;
            FrameSerial = 0;
            CoroutineRunner.Reset();
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go.destroyed) throw new InvalidOperationException("The GameObject has been destroyed.");
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.ContainsGenericParameters)
            {
                Debug.LogError("AddComponent: '" + type + "' is not a concrete Component type.");
                return null;
            }
            if (type == typeof(Transform)) return go.transform;
            if (type == typeof(RectTransform)) return ToRectTransform(go);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!req.m_Type0.IsAbstract && !req.m_Type0.IsInterface && go.GetComponent(req.m_Type0) == null) AddComponent(go, req.m_Type0);
            if (type.IsDefined(typeof(DisallowMultipleComponent), true) && go.GetComponent(type) != null)
            {
                Debug.LogError("Can't add component '" + type.Name + "' to " + go.name + " because it already has one.");
                return null;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            SerializedFields.ApplyDefaults(c);
            if (c is MonoBehaviour mb)
            {
                Register(mb);
                if (go.IsLive && go.activeInHierarchy) Awaken(mb);
            }
            return c;
        }

        // as AddComponent<RectTransform> does
        static RectTransform ToRectTransform(GameObject go)
        {
            if (go.transform is RectTransform rt) return rt;
            var old = go.transform;
            rt = new RectTransform { go = go };
            rt.localPosition = old.localPosition;
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            rt.parentTransform = old.parentTransform;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
            rt.children.AddRange(old.children);
            foreach (var ch in rt.children) ch.parentTransform = rt;
            go.components[0] = rt;
            go.transform = rt;
            old.destroyed = true;
            return rt;
        }

        internal static void Register(MonoBehaviour mb)
        {
            mb.seq = ++nextSeq;
            mb.order = ExecutionOrder.Of(mb.GetType());
            behaviours.Add(mb);
            behavioursDirty = true;
        }

        static int CompareOrder(MonoBehaviour a, MonoBehaviour b)
        {
            int c = a.order.CompareTo(b.order);
            return c != 0 ? c : a.seq.CompareTo(b.seq);
        }

        static void SortBehaviours()
        {
            behaviours.RemoveAll(mb => mb.destroyed);
            if (!behavioursDirty) return;
            behaviours.Sort(CompareOrder);
            behavioursDirty = false;
        }

        internal static void BeginDeferAwake() { deferDepth++; }

        internal static void EndDeferAwake()
        {
            if (deferDepth > 0) deferDepth--;
            if (deferDepth == 0) FlushPendingAwake();
        }

        static void FlushPendingAwake()
        {
            while (pendingAwake.Count > 0)
            {
                var batch = pendingAwake.ToArray();
                pendingAwake.Clear();
                Array.Sort(batch, CompareOrder); // seq is unique, so this is stable
                foreach (var mb in batch)
                {
                    mb.pendingAwake = false;
                    if (mb.destroyed || mb.awoken || !mb.go.IsLive || !mb.go.activeInHierarchy) continue;
                    AwakeAndEnable(mb);
                }
            }
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (mb.awoken || mb.pendingAwake) return;
            if (deferDepth > 0)
            {
                mb.pendingAwake = true;
                pendingAwake.Add(mb);
                return;
            }
            AwakeAndEnable(mb);
        }

        static void AwakeAndEnable(MonoBehaviour mb)
        {
            mb.awoken = true;
            Messages.Send(mb, "Awake");
            if (!mb.destroyed && mb.enabled && !mb.enableCalled && mb.go.IsLive && mb.go.activeInHierarchy)
            {
                mb.enableCalled = true;
                Messages.Send(mb, "OnEnable");
            }
        }

        // after an object's active state, parent or scene changed
        internal static void RefreshActivation(GameObject root)
        {
            if (root == null || root.destroyed) return;
            var list = new List<MonoBehaviour>();
            CollectBehaviours(root, list);
            foreach (var mb in list)
            {
                if (mb.destroyed) continue;
                if (mb.go.IsLive && mb.go.activeInHierarchy)
                {
                    if (!mb.awoken) Awaken(mb);
                    else if (mb.enabled && !mb.enableCalled)
                    {
                        mb.enableCalled = true;
                        Messages.Send(mb, "OnEnable");
                    }
                }
                else
                {
                    if (mb.enableCalled)
                    {
                        mb.enableCalled = false;
                        Messages.Send(mb, "OnDisable");
                    }
                    CoroutineRunner.StopAll(mb);
                }
            }
        }

        internal static void RefreshEnabled(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.awoken) return;
            bool run = mb.enabled && mb.go.IsLive && mb.go.activeInHierarchy;
            if (run && !mb.enableCalled)
            {
                mb.enableCalled = true;
                Messages.Send(mb, "OnEnable");
            }
            else if (!run && mb.enableCalled)
            {
                mb.enableCalled = false;
                Messages.Send(mb, "OnDisable");
            }
        }

        static void CollectBehaviours(GameObject go, List<MonoBehaviour> list)
        {
            foreach (var c in go.components)
                if (c is MonoBehaviour mb) list.Add(mb);
            foreach (var child in go.transform.children.ToArray()) CollectBehaviours(child.go, list);
        }

        static void CollectGameObjects(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var child in go.transform.children) CollectGameObjects(child.go, list);
        }

        // null: a root of its scene; the subtree goes to the parent's scene
        internal static void Reparent(Transform t, Transform newParent)
        {
            var go = t.go;
            DetachFromSiblings(go);
            t.parentTransform = newParent;
            var scene = newParent != null ? newParent.go.sceneData : go.sceneData;
            if (newParent != null) newParent.children.Add(t);
            else if (scene != null) scene.Roots.Add(go);
            else AssetRoots.Add(go);
            if (scene != go.sceneData) SetScene(go, scene);
        }

        static void DetachFromSiblings(GameObject go)
        {
            var t = go.transform;
            if (t.parentTransform != null) t.parentTransform.children.Remove(t);
            else if (go.sceneData != null) go.sceneData.Roots.Remove(go);
            else AssetRoots.Remove(go);
        }

        static void SetScene(GameObject go, SceneData scene)
        {
            go.sceneData = scene;
            foreach (var child in go.transform.children) SetScene(child.go, scene);
        }

        internal static void MoveRootToScene(GameObject go, SceneData scene)
        {
            var root = go.transform.root.go;
            if (root.sceneData == scene) return;
            DetachFromSiblings(root);
            root.sceneData = scene;
            if (scene != null) scene.Roots.Add(root);
            else AssetRoots.Add(root);
            SetScene(root, scene);
            RefreshActivation(root);
        }

        internal static IEnumerable<GameObject> AllGameObjects(bool includeAssets)
        {
            var list = new List<GameObject>();
            foreach (var scene in SceneRegistry.AllLoadedScenes())
                foreach (var root in scene.Roots.ToArray()) CollectGameObjects(root, list);
            if (includeAssets)
                foreach (var root in AssetRoots.ToArray()) CollectGameObjects(root, list);
            return list;
        }

        internal static IEnumerable<GameObject> LiveGameObjects()
        {
            foreach (var go in AllGameObjects(false))
                if (!go.destroyed) yield return go;
        }

        // FindObjectsOfType (active, in scenes) or Resources.FindObjectsOfTypeAll (inactive and assets too)
        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive, bool includeAssets)
        {
            var found = new List<Object>();
            if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) || type.IsInterface || type == typeof(Object))
            {
                foreach (var go in AllGameObjects(includeAssets))
                {
                    if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                    if (type.IsInstanceOfType(go)) found.Add(go);
                    foreach (var c in go.components)
                        if (type.IsInstanceOfType(c)) found.Add(c);
                }
            }
            foreach (var so in ScriptableObjects)
                if (!so.destroyed && type.IsInstanceOfType(so) && !found.Contains(so)) found.Add(so);
            if (includeAssets)
                foreach (var asset in ResourceStore.RegisteredAssets())
                    if (asset && type.IsInstanceOfType(asset) && !found.Contains(asset)) found.Add(asset);
            return found;
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj == null) return;
            destroyQueue.Add((obj, Time.timeAsDouble + t, t <= 0f));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            switch (obj)
            {
                case GameObject go:
                    DestroyGameObject(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is MonoBehaviour mb)
                    {
                        if (mb.enableCalled) { mb.enableCalled = false; Messages.Send(mb, "OnDisable"); }
                        if (mb.awoken) Messages.Send(mb, "OnDestroy");
                        Forget(mb);
                    }
                    c.go.components.Remove(c);
                    c.destroyed = true;
                    break;
                case ScriptableObject so:
                    Messages.Send(so, "OnDisable");
                    Messages.Send(so, "OnDestroy");
                    so.destroyed = true;
                    ScriptableObjects.Remove(so);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static readonly HashSet<GameObject> beingDestroyed = new HashSet<GameObject>();

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed || !beingDestroyed.Add(go)) return;
            try
            {
                var all = new List<GameObject>();
                CollectGameObjects(go, all);
                var mbs = new List<MonoBehaviour>();
                CollectBehaviours(go, mbs);
                foreach (var mb in mbs)
                    if (mb.enableCalled && !mb.destroyed) { mb.enableCalled = false; Messages.Send(mb, "OnDisable"); }
                foreach (var mb in mbs)
                {
                    if (mb.awoken && !mb.destroyed) Messages.Send(mb, "OnDestroy");
                    Forget(mb);
                }
                DetachFromSiblings(go);
                go.transform.parentTransform = null;
                foreach (var g in all) MarkDestroyed(g);
            }
            finally { beingDestroyed.Remove(go); }
        }

        static void Forget(MonoBehaviour mb)
        {
            CoroutineRunner.StopAll(mb);
            invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
        }

        static void ProcessDestroyQueue()
        {
            if (destroyQueue.Count == 0) return;
            var now = Time.timeAsDouble;
            var due = destroyQueue.FindAll(d => d.endOfFrame || now + Epsilon >= d.due);
            destroyQueue.RemoveAll(d => d.endOfFrame || now + Epsilon >= d.due);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void ScheduleInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add((owner, method, Time.timeAsDouble + delay, FrameSerial));
        }

        static void RunInvokes()
        {
            var now = Time.timeAsDouble;
            foreach (var inv in invokes.ToArray())
            {
                if (inv.serial >= FrameSerial || now + Epsilon < inv.due) continue;
                invokes.Remove(inv);
                if (inv.owner == null) continue;
                if (Messages.Find(inv.owner.GetType(), inv.method, 0) == null)
                {
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                    continue;
                }
                Messages.Send(inv.owner, inv.method);
            }
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enableCalled && mb.isActiveAndEnabled && mb.go.IsLive; }

        /// <summary>
        /// This frame has no FixedUpdate, physics, OnGUI or rendering step, and no FixedUpdate
        /// message is ever sent. Unity's player loop calls FixedUpdate on enabled behaviours at a
        /// fixed timestep before Update.
        /// </summary>
        internal static void RunFrame()
        {
            FrameSerial++;
            SceneRegistry.ProcessPending();

            // Start, before the first Update (components started here may add more that start this frame too)
            for (int pass = 0; pass < 100; pass++)
            {
                SortBehaviours();
                var toStart = behaviours.FindAll(mb => !mb.started && Runs(mb));
                if (toStart.Count == 0) break;
                foreach (var mb in toStart)
                {
                    if (mb.started || !Runs(mb)) continue;
                    mb.started = true;
                    if (Messages.Send(mb, "Start") is IEnumerator routine && Runs(mb)) mb.StartCoroutine(routine);
                }
            }

            var snapshot = behaviours.ToArray();
            foreach (var mb in snapshot)
                if (mb.started && Runs(mb)) Messages.Send(mb, "Update");

            CoroutineRunner.RunPass(false);
            RunInvokes();
            Animator.UpdateAll();

            foreach (var mb in snapshot)
                if (mb.started && Runs(mb)) Messages.Send(mb, "LateUpdate");

            CoroutineRunner.RunPass(true);
            // Deferred Destroy runs after the end-of-frame coroutine pass here. Unity destroys
            // such objects after the Update loop and before rendering, so before WaitForEndOfFrame
            // coroutines resume. A coroutine resuming from WaitForEndOfFrame therefore still finds
            // alive an object that Update destroyed, where in Unity it would already compare equal
            // to null.
            ProcessDestroyQueue();
            Time.Advance();
        }
    }

    // whatever their access, up the class chain; cached per type
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (cache.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount) { found = m; break; }
                if (found != null) break;
            }
            cache[key] = found;
            return found;
        }

        // an exception is logged, as Unity does
        internal static object Send(Object target, string name, params object[] args)
        {
            var m = Find(target.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null); }
            catch (Exception e) { Debug.LogException(e, target); }
            return null;
        }
    }

    // [DefaultExecutionOrder(n)], else the project's [ScriptExecutionOrder(n)], else 0
    internal static class ExecutionOrder
    {
        static readonly Dictionary<Type, int> cache = new Dictionary<Type, int>();

        internal static int Of(Type type)
        {
            if (cache.TryGetValue(type, out int order)) return order;
            order = 0;
            var dflt = (DefaultExecutionOrder)Attribute.GetCustomAttribute(type, typeof(DefaultExecutionOrder), false);
            if (dflt != null) order = dflt.order;
            else
            {
                foreach (var data in type.GetCustomAttributesData())
                {
                    if (data.AttributeType.Name != "ScriptExecutionOrderAttribute") continue;
                    order = ReadInt(data);
                    break;
                }
            }
            cache[type] = order;
            return order;
        }

        static int ReadInt(CustomAttributeData data)
        {
            foreach (var arg in data.ConstructorArguments)
                if (arg.Value is int i) return i;
            foreach (var arg in data.NamedArguments)
                if (arg.TypedValue.Value is int i) return i;
            return 0;
        }
    }
}
