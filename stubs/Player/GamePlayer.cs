// Stand-in for the Unity player: it plays the player's part around the
// game's own classes (engine set-up, first scene, frames) and prints what the loading does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.Loading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Zenject;

namespace Player
{
    public sealed class GamePlayer
    {
        private readonly string resourcesRoot;
        private readonly string persistentDataPath;
        private readonly TextWriter output;
        private readonly HashSet<LoaderHandler> reportedHandlers = new HashSet<LoaderHandler>();
        private string reportedScene;
        private bool reportedBackend;
        private bool reportedSceneDone;

        public GamePlayer(string resourcesRoot, string persistentDataPath, TextWriter output)
        {
            this.resourcesRoot = resourcesRoot;
            this.persistentDataPath = persistentDataPath;
            this.output = output;
        }

        public List<string> Finished { get; } = new List<string>();

        public string LoadedScene { get; private set; }

        public static string FindRepositoryRoot(string start)
        {
            for (var directory = new DirectoryInfo(start); directory != null; directory = directory.Parent)
            {
                if (Directory.Exists(Path.Combine(directory.FullName, "src", "Resources")))
                {
                    return directory.FullName;
                }
            }
            return null;
        }

        public void Start()
        {
            Prepare();
            Launch();
        }

        public void Prepare()
        {
            Runtime.Reset(resourcesRoot, persistentDataPath);
            Scenes.Register();
        }

        public void Launch()
        {
            var game = typeof(ProjectLoader).Assembly;
            // The game's assembly is the only one passed, and only BeforeSceneLoad and
            // AfterSceneLoad methods are asked for. The Unity player searches every loaded
            // assembly and also runs SubsystemRegistration, AfterAssembliesLoaded and
            // BeforeSplashScreen methods.
            Runtime.InvokeRuntimeInitializeOnLoadMethods(RuntimeInitializeLoadType.BeforeSceneLoad, game);
            // The first scene is given by name, where the Unity player opens the scene at build
            // index 0 of its build settings.
            Runtime.LoadFirstScene(Scenes.LOADING_SCENE);
            Runtime.InvokeRuntimeInitializeOnLoadMethods(RuntimeInitializeLoadType.AfterSceneLoad, game);
        }

        // 0: the chosen scene's SceneLoader is done; 2: a restart was requested; 3: the frame limit was reached
        public int Run(int maxFrames)
        {
            // Frames run only up to maxFrames and stop as soon as a scene is ready, a restart is
            // asked for or a quit is requested, unlike the Unity player, which keeps running until
            // it quits.
            for (var frame = 0; frame < maxFrames; frame++)
            {
                Runtime.RunFrame();
                Report();

                var restarter = ProjectRestarter;
                if (restarter != null && restarter.IsRestartRrquested)
                {
                    var errorScreen = UnityEngine.Object.FindObjectOfType<UIProjectRestarterErrorTypeSwitch>();
                    var shown = errorScreen != null && errorScreen.Value != UIProjectRestarterErrorType.NoError ? " (the error screen shows it with its restart button)" : string.Empty;
                    output.WriteLine($"[error] restart requested{shown}: {restarter.LastExecption}");
                    return 2;
                }
                if (LoadedScene != null)
                {
                    return 0;
                }
                if (Runtime.QuitRequested)
                {
                    output.WriteLine("[player] quit");
                    return 0;
                }
            }
            output.WriteLine($"[error] frame limit of {maxFrames} frames reached before the scene was loaded");
            return 3;
        }

        public static ProjectLoader ProjectLoader
        {
            get { return ZenjectLocator.Container != null ? ZenjectLocator.Container.TryResolve<ProjectLoader>() : null; }
        }

        public static ProjectRestarter ProjectRestarter
        {
            get { return ZenjectLocator.Container != null ? ZenjectLocator.Container.TryResolve<ProjectRestarter>() : null; }
        }

        private void Report()
        {
            var projectLoader = ProjectLoader;
            if (projectLoader != null)
            {
                ReportHandlers(projectLoader);
            }
            ReportBackend();

            var scene = SceneManager.GetActiveScene();
            if (!scene.IsValid() || !scene.isLoaded || scene.name == Scenes.LOADING_SCENE || scene.name.StartsWith("TransitScene-", StringComparison.Ordinal))
            {
                return;
            }
            if (reportedScene != scene.name)
            {
                reportedScene = scene.name;
                reportedSceneDone = false;
                Print($"[scene] {scene.name} loaded");
            }

            var container = ZenjectLocator.GetContainer(scene);
            var sceneLoader = container != null ? container.TryResolve<SceneLoader>() : null;
            if (sceneLoader != null)
            {
                ReportHandlers(sceneLoader);
            }
            if (!reportedSceneDone && (sceneLoader == null || sceneLoader.IsDone) && projectLoader != null && projectLoader.IsDone)
            {
                reportedSceneDone = true;
                Print($"[scene] {scene.name} ready");
                LoadedScene = scene.name;
            }
        }

        private void ReportBackend()
        {
            var backend = Singleton<BackendManager>.Instance;
            if (reportedBackend == (backend != null && backend.IsInitialized))
            {
                return;
            }
            reportedBackend = !reportedBackend;
            if (reportedBackend)
            {
                var data = backend.Data;
                Print($"[backend] initialized: currencies {data.Currencies.Count}, survivors {data.Characters.Count}, weapons {data.Weapons.Count}, buildings {data.Buildings.Count}, missions {data.Missions.Count}");
            }
        }

        private static readonly FieldInfo HANDLERS = typeof(GenericLoader).GetField("handlers", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly MethodInfo PART = typeof(LoaderHandler).GetMethod("LoaderProgressPartGetInformation", BindingFlags.Instance | BindingFlags.NonPublic);

        private void ReportHandlers(GenericLoader loader)
        {
            foreach (var handler in (LoaderHandler[])HANDLERS.GetValue(loader))
            {
                if (handler == null)
                {
                    continue;
                }
                if (!handler.IsDone)
                {
                    reportedHandlers.Remove(handler);
                    continue;
                }
                if (reportedHandlers.Add(handler))
                {
                    var part = ((Selrolor.Zombicide.Loading.Progress.LoaderProgressPartInformation)PART.Invoke(handler, null)).Reason;
                    Print((part != null ? $"[loading] {part} ({handler.GetType().Name}) done" : $"[loading] {handler.GetType().Name} done") + LoadingScreen());
                }
            }
        }

        private static string LoadingScreen()
        {
            var screen = UnityEngine.Object.FindObjectOfType<UILoaderProgressController>();
            var slider = screen != null ? screen.GetComponentInChildren<Slider>() : null;
            return slider != null ? $", loading screen at {slider.value:0}%" : string.Empty;
        }

        private void Print(string line)
        {
            Finished.Add(line);
            output.WriteLine(line);
        }
    }
}
