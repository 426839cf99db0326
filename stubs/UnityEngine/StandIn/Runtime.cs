// Stand-in for UnityEngine (Unity engine): Runtime, the driver that plays the Unity player's part for the console player and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static class Runtime
    {
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>The URLs passed to Application.OpenURL, in order.</summary>
        public static List<string> OpenedUrls { get; } = new List<string>();

        /// <summary>
        /// Drops every object, scene, registered scene builder and resource, coroutine, timer, the PlayerPrefs cache and the static
        /// events of SceneManager and Application; time to 0, timeScale 1, Random reseeded. Creates <paramref name="persistentDataPath"/>.
        /// </summary>
        public static void Reset(string resourcesRoot, string persistentDataPath)
        {
            Engine.Reset();
            SceneRegistry.Reset();
            ResourceStore.Reset(resourcesRoot);
            Time.Reset();
            Random.InitState(Random.DefaultSeed);
            Application.Reset(resourcesRoot, persistentDataPath);
            Application.versionValue = "1.0.0";
            Application.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            PlayerPrefs.Reset();
            Input.Press(KeyCode.None);
            SceneManager.ResetEvents();
            QuitRequested = false;
            OpenedUrls.Clear();
            Directory.CreateDirectory(persistentDataPath);
        }

        /// <summary>The builder creates in code what the scene holds; it runs when the scene loads (build index = registration order).</summary>
        public static void RegisterScene(string name, Action builder) { SceneRegistry.Register(name, builder); }

        /// <summary>Makes <paramref name="asset"/> loadable by Resources.Load(path) (before any file of that path).</summary>
        public static void RegisterResource(string path, Object asset) { ResourceStore.Register(path, asset); }

        /// <summary>A root GameObject that belongs to no scene (a prefab): no messages run for it and its children; Instantiate makes live copies.</summary>
        public static GameObject CreateAsset(string name) { return new GameObject(name, null, false); }

        /// <summary>
        /// The editor's part (UnityEditor.Events.UnityEventTools.AddPersistentListener): adds a persistent call to the event, the
        /// target's public method of that name taking the event's arguments; it is serialized, so Instantiate copies it.
        /// </summary>
        public static void AddPersistentListener(UnityEngine.Events.UnityEventBase unityEvent, Object target, string methodName) { unityEvent.AddPersistentCall(target, methodName); }

        /// <summary>
        /// The editor's part (a state of the animator's controller and its clip): the state is entered by that trigger (null: the
        /// entry state, entered when the animator becomes active) and plays a clip of that length whose events call the methods
        /// they name on the animator's object at their times; it is serialized, so Instantiate copies it.
        /// </summary>
        public static void AddAnimatorState(Animator animator, string trigger, float length, params AnimationEvent[] events) { animator.AddState(trigger, length, events); }

        /// <summary>The same with a bool argument of the call's own (UnityEventTools.AddBoolPersistentListener), e.g. GameObject.SetActive.</summary>
        public static void AddPersistentListener(UnityEngine.Events.UnityEventBase unityEvent, Object target, string methodName, bool argument) { unityEvent.AddPersistentCall(target, methodName, argument); }

        /// <summary>A key pressed on the device: Input.GetKeyDown reports it during the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.Press(key); }

        /// <summary>Loads that scene at once (its builder, deferred awakening), then raises sceneLoaded.</summary>
        public static void LoadFirstScene(string name) { SceneRegistry.LoadNow(name); }

        /// <summary>
        /// Calls the static methods marked [RuntimeInitializeOnLoadMethod] in these assemblies. With BeforeSceneLoad: those of
        /// SubsystemRegistration, AfterAssembliesLoaded, BeforeSplashScreen and BeforeSceneLoad (call before LoadFirstScene);
        /// with AfterSceneLoad: those of AfterSceneLoad, the default (call after LoadFirstScene).
        /// </summary>
        public static void InvokeRuntimeInitializeOnLoadMethods(RuntimeInitializeLoadType when, params Assembly[] assemblies)
        {
            var order = when == RuntimeInitializeLoadType.AfterSceneLoad
                ? new[] { RuntimeInitializeLoadType.AfterSceneLoad }
                : new[] { RuntimeInitializeLoadType.SubsystemRegistration, RuntimeInitializeLoadType.AfterAssembliesLoaded,
                          RuntimeInitializeLoadType.BeforeSplashScreen, RuntimeInitializeLoadType.BeforeSceneLoad };
            var methods = new List<(RuntimeInitializeLoadType, MethodInfo)>();
            foreach (var asm in assemblies)
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
                foreach (var t in types)
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var attr = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (attr != null && m.GetParameters().Length == 0 && !m.ContainsGenericParameters) methods.Add((attr.loadType, m));
                    }
            }
            foreach (var phase in order)
                foreach (var (type, m) in methods)
                {
                    if (type != phase) continue;
                    try { m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null); }
                    catch (Exception e) { Debug.LogException(e); }
                }
        }

        /// <summary>
        /// One frame: queued scene loads and unloads, Start for new components, Update, coroutine continuations, Invoke timers, animators,
        /// LateUpdate, end of frame (WaitForEndOfFrame), deferred Destroy, then time advances by 1/30 s (times timeScale).
        /// </summary>
        public static void RunFrame() { Engine.RunFrame(); }

        /// <summary>Runs frames until the condition holds (checked before each frame); false if it still fails after maxFrames.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                RunFrame();
            }
            return condition();
        }

        /// <summary>Until the matching EndDeferAwake (nestable), added and activated components wait for their Awake/OnEnable,
        /// which then run in execution order, as when a scene loads or a prefab is instantiated.</summary>
        public static void BeginDeferAwake() { Engine.BeginDeferAwake(); }

        public static void EndDeferAwake() { Engine.EndDeferAwake(); }
    }
}
