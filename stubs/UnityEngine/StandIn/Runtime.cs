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
        // Set by Application.Quit
        public static bool QuitRequested { get; set; }

        // Filled by Application.OpenURL
        public static List<string> OpenedUrls { get; } = new List<string>();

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

        // The builder makes in code what the scene holds, when it loads; build index = registration order
        public static void RegisterScene(string name, Action builder) { SceneRegistry.Register(name, builder); }

        // Resources.Load(path) finds it before any file of that path
        public static void RegisterResource(string path, Object asset) { ResourceStore.Register(path, asset); }

        // A prefab: it belongs to no scene and gets no messages; Instantiate makes live copies
        public static GameObject CreateAsset(string name) { return new GameObject(name, null, false); }

        // As UnityEventTools.AddPersistentListener in the editor; serialized, so Instantiate copies it
        public static void AddPersistentListener(UnityEngine.Events.UnityEventBase unityEvent, Object target, string methodName) { unityEvent.AddPersistentCall(target, methodName); }

        // The editor's animator state: entered by the trigger (null: on activation), its clip's events call methods of the animator's object
        public static void AddAnimatorState(Animator animator, string trigger, float length, params AnimationEvent[] events) { animator.AddState(trigger, length, events); }

        // As UnityEventTools.AddBoolPersistentListener (e.g. GameObject.SetActive)
        public static void AddPersistentListener(UnityEngine.Events.UnityEventBase unityEvent, Object target, string methodName, bool argument) { unityEvent.AddPersistentCall(target, methodName, argument); }

        // Input.GetKeyDown reports it during the next frame
        public static void PressKey(KeyCode key) { Input.Press(key); }

        // At once (builder, deferred awakening), then sceneLoaded is raised
        public static void LoadFirstScene(string name) { SceneRegistry.LoadNow(name); }

        // BeforeSceneLoad: call before LoadFirstScene (all the phases up to it); AfterSceneLoad: after it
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

        // Scene loads, Start, Update, coroutines, timers, animators, LateUpdate, end of frame, Destroy; then time advances 1/30 s x timeScale
        public static void RunFrame() { Engine.RunFrame(); }

        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                RunFrame();
            }
            return condition();
        }

        // Until the matching EndDeferAwake (nestable), new components wait, then awake in execution order as when a scene loads
        public static void BeginDeferAwake() { Engine.BeginDeferAwake(); }

        public static void EndDeferAwake() { Engine.EndDeferAwake(); }
    }
}
