// Replacement for the Zenject dependency-injection library, written for this project (not Zenject's source).
// Contexts: Context (installers, ZenjectBindings, and the lifecycle of its container: IInitializable in Start,
// IDisposable on destroy), ProjectContext
// (one per program, from the Resources prefab "ProjectContext"), SceneContext (one per scene, child of the
// ProjectContext's container).

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UObject = UnityEngine.Object;

namespace Zenject
{
    /// <summary>Common base of ProjectContext and SceneContext.</summary>
    public abstract class Context : MonoBehaviour
    {
        #region Serialized fields (filled by the scene / prefab)

        /// <summary>Installer components (on this object or in the scene), run in this order after the ScriptableObject installers.</summary>
        public List<MonoInstaller> monoInstallers = new List<MonoInstaller>();

        /// <summary>Installer assets, run first.</summary>
        public List<ScriptableObjectInstaller> scriptableObjectInstallers = new List<ScriptableObjectInstaller>();

        /// <summary>Installer prefabs: each is copied under this context, injected and run last.</summary>
        public List<MonoInstaller> installerPrefabs = new List<MonoInstaller>();

        #endregion

        #region Fields

        private List<IInitializable> initializables = new List<IInitializable>();
        private List<IDisposable> disposables = new List<IDisposable>();
        private bool kernelReady;
        private bool kernelInitialized;
        private bool kernelDisposed;

        #endregion

        #region Properties

        /// <summary>This context's container (null before it installs).</summary>
        public abstract DiContainer Container { get; }

        #endregion

        #region Public methods

        /// <summary>The root game objects searched and injected by this context.</summary>
        public abstract IEnumerable<GameObject> GetRootGameObjects();

        #endregion

        #region Installing

        /// <summary>The MonoBehaviours this context injects when it starts.</summary>
        protected abstract void GetInjectableMonoBehaviours(List<MonoBehaviour> monoBehaviours);

        /// <summary>Runs the installers: ScriptableObject ones, MonoInstallers, then installer prefabs
        /// (each injected before its InstallBindings).</summary>
        protected void InstallInstallers()
        {
            var all = new List<IInstaller>();
            all.AddRange(scriptableObjectInstallers.Where(i => i != null));
            all.AddRange(monoInstallers.Where(i => i != null));

            // The copies of installer prefabs awake after they installed.
            UnityEngine.StandIn.Runtime.BeginDeferAwake();
            try
            {
                foreach (MonoInstaller prefab in installerPrefabs.Where(p => p != null))
                {
                    GameObject copy = UObject.Instantiate(prefab.gameObject, transform);
                    MonoInstaller installer = copy.GetComponent<MonoInstaller>();
                    if (installer == null)
                    {
                        throw new ZenjectException(string.Format("The installer prefab '{0}' has no MonoInstaller.", prefab.name));
                    }

                    all.Add(installer);
                }

                foreach (IInstaller installer in all)
                {
                    if (!installer.IsEnabled)
                    {
                        continue;
                    }

                    Container.Inject(installer);
                    installer.InstallBindings();
                }
            }
            finally
            {
                UnityEngine.StandIn.Runtime.EndDeferAwake();
            }
        }

        /// <summary>Binds each component of the ZenjectBindings FromInstance to its own type, with the binding's identifier.</summary>
        protected void InstallZenjectBindings(IEnumerable<ZenjectBinding> bindings)
        {
            foreach (ZenjectBinding binding in bindings)
            {
                if (binding == null || !binding.enabled)
                {
                    continue;
                }

                if (binding.components == null || binding.components.Length == 0)
                {
                    Debug.LogWarning(string.Format("ZenjectBinding on '{0}' lists no component.", binding.name), binding);
                    continue;
                }

                object identifier = string.IsNullOrEmpty(binding.identifier) ? null : binding.identifier;
                foreach (Component component in binding.components)
                {
                    if (component == null)
                    {
                        Debug.LogWarning(string.Format("ZenjectBinding on '{0}' lists a missing component.", binding.name), binding);
                        continue;
                    }

                    Container.Bind(component.GetType()).WithId(identifier).FromInstance(component);
                }
            }
        }

        #endregion

        #region Lifecycle (what Zenject's kernel does)

        /// <summary>After installing and injecting: collects what the lifecycle runs (bound locally, once per instance, in binding order).</summary>
        protected void PrepareKernel()
        {
            DiContainer container = Container;
            initializables = container.ResolveLocalUnique<IInitializable>();
            disposables = container.ResolveLocalUnique<IDisposable>();
            kernelReady = true;
        }

        /// <summary>Calls IInitializable.Initialize once per instance (done in Start).</summary>
        public void InitializeKernel()
        {
            if (!kernelReady || kernelInitialized || kernelDisposed)
            {
                return;
            }

            kernelInitialized = true;
            foreach (IInitializable initializable in initializables)
            {
                try
                {
                    initializable.Initialize();
                }
                catch (Exception e)
                {
                    throw new ZenjectException(string.Format("Error while initializing the IInitializable '{0}': {1}", ZenUtil.TypeName(initializable.GetType()), e.Message), e);
                }
            }
        }

        protected virtual void Start()
        {
            InitializeKernel();
        }

        protected virtual void OnDestroy()
        {
            DisposeKernel();
        }

        /// <summary>Disposes every bound IDisposable (errors are logged).</summary>
        protected void DisposeKernel()
        {
            if (!kernelReady || kernelDisposed)
            {
                return;
            }

            kernelDisposed = true;
            foreach (IDisposable disposable in disposables)
            {
                try
                {
                    disposable.Dispose();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// The program-wide context. ProjectContext.Instance makes it on first use: a copy of the prefab registered at
    /// the Resources path "ProjectContext" (else an empty one), kept with DontDestroyOnLoad, installed and injected
    /// before any of its objects' Awake. Its container is the parent of every SceneContext's.
    /// </summary>
    [DefaultExecutionOrder(-9999)]
    public class ProjectContext : Context
    {
        public const string ProjectContextResourcePath = "ProjectContext";

        private static ProjectContext instance;

        private DiContainer container;
        private bool initialized;

        /// <summary>True when a live ProjectContext exists (does not make one).</summary>
        public static bool HasInstance
        {
            get { return instance != null; }
        }

        /// <summary>The ProjectContext, made and initialized when missing.</summary>
        public static ProjectContext Instance
        {
            get
            {
                if (instance == null)
                {
                    InstantiateAndInitialize();
                }
                else
                {
                    instance.EnsureIsInitialized();
                }

                return instance;
            }
        }

        public override DiContainer Container
        {
            get { return container; }
        }

        /// <summary>The prefab registered at Resources "ProjectContext", or null.</summary>
        public static GameObject TryGetPrefab()
        {
            return Resources.Load<GameObject>(ProjectContextResourcePath);
        }

        /// <summary>Installs and injects now if not done yet.</summary>
        public void EnsureIsInitialized()
        {
            Initialize();
        }

        public override IEnumerable<GameObject> GetRootGameObjects()
        {
            return new[] { gameObject };
        }

        /// <summary>Default: every MonoBehaviour under this game object, inactive included, but contexts and installers.</summary>
        protected override void GetInjectableMonoBehaviours(List<MonoBehaviour> monoBehaviours)
        {
            ZenUtil.AddInjectableMonoBehaviours(gameObject, monoBehaviours);
        }

        private static void InstantiateAndInitialize()
        {
            GameObject prefab = TryGetPrefab();
            UnityEngine.StandIn.Runtime.BeginDeferAwake();
            try
            {
                if (prefab == null)
                {
                    instance = new GameObject("ProjectContext").AddComponent<ProjectContext>();
                }
                else
                {
                    GameObject copy = UObject.Instantiate(prefab);
                    ProjectContext context = copy.GetComponent<ProjectContext>();
                    if (context == null)
                    {
                        throw new ZenjectException("The prefab at Resources \"ProjectContext\" has no ProjectContext component on its root.");
                    }

                    instance = context;
                }

                DontDestroyOnLoad(instance.gameObject);
                instance.Initialize();
            }
            finally
            {
                UnityEngine.StandIn.Runtime.EndDeferAwake();
            }
        }

        protected virtual void Awake()
        {
            if (instance == null)
            {
                // Placed in a scene rather than made from the prefab.
                instance = this;
                DontDestroyOnLoad(gameObject);
                Initialize();
            }
            else if (instance != this)
            {
                Debug.LogError("A second ProjectContext was found and is ignored: '" + name + "'.", this);
            }
        }

        private void Initialize()
        {
            if (initialized)
            {
                return;
            }

            initialized = true;
            container = new DiContainer { Context = this };
            container.DefaultParent = transform;

            var injectables = new List<MonoBehaviour>();
            GetInjectableMonoBehaviours(injectables);
            foreach (MonoBehaviour behaviour in injectables)
            {
                container.QueueForInject(behaviour);
            }

            container.Bind(typeof(Context), typeof(ProjectContext)).FromInstance(this);
            container.Bind<ZenjectSceneLoader>().AsSingle();
            InstallZenjectBindings(injectables.OfType<ZenjectBinding>());
            InstallInstallers();

            container.ResolveRoots();
            PrepareKernel();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (ReferenceEquals(instance, this))
            {
                instance = null;
            }
        }
    }

    /// <summary>
    /// The context of one scene. In its Awake (order -9999, before the scene's other Awakes): makes sure the
    /// ProjectContext exists, makes a container whose parent is the ProjectContext's,
    /// binds itself and ZenjectSceneLoader, runs the extra bindings handed on by ZenjectSceneLoader, binds its scene's
    /// ZenjectBindings, runs its installers, injects every MonoBehaviour of its scene and resolves NonLazy bindings.
    /// IInitializable.Initialize runs in its Start.
    /// Finding it: SceneContext.All.
    /// </summary>
    [DefaultExecutionOrder(-9999)]
    public class SceneContext : Context
    {
        private static readonly List<SceneContext> all = new List<SceneContext>();

        /// <summary>Bindings for the next SceneContext, after its ZenjectBindings and before its installers (set by
        /// ZenjectSceneLoader; used once).</summary>
        public static Action<DiContainer> ExtraBindingsInstallMethod;

        private DiContainer container;
        private bool hasInstalled;
        private bool hasResolved;

        /// <summary>The live SceneContexts, in the order they awoke.</summary>
        public static IEnumerable<SceneContext> All
        {
            get { return all.Where(c => c != null).ToList(); }
        }

        public override DiContainer Container
        {
            get { return container; }
        }

        public override IEnumerable<GameObject> GetRootGameObjects()
        {
            return gameObject.scene.GetRootGameObjects();
        }

        /// <summary>Every MonoBehaviour of the scene's root objects and their children, inactive included, but contexts and installers.</summary>
        protected override void GetInjectableMonoBehaviours(List<MonoBehaviour> monoBehaviours)
        {
            foreach (GameObject root in GetRootGameObjects())
            {
                ZenUtil.AddInjectableMonoBehaviours(root, monoBehaviours);
            }
        }

        protected virtual void Awake()
        {
            if (!all.Contains(this))
            {
                all.Add(this);
            }

            Run();
        }

        /// <summary>Installs and injects (once).</summary>
        public void Run()
        {
            Install();
            Resolve();
        }

        private void Install()
        {
            if (hasInstalled)
            {
                return;
            }

            hasInstalled = true;
            ProjectContext project = ProjectContext.Instance;

            container = new DiContainer(new[] { project.Container }) { Context = this };
            container.DefaultParent = null;

            var injectables = new List<MonoBehaviour>();
            GetInjectableMonoBehaviours(injectables);
            foreach (MonoBehaviour behaviour in injectables)
            {
                container.QueueForInject(behaviour);
            }

            Action<DiContainer> extra = ExtraBindingsInstallMethod;
            ExtraBindingsInstallMethod = null;

            container.Bind(typeof(Context), typeof(SceneContext)).FromInstance(this);
            container.Bind<ZenjectSceneLoader>().AsSingle();
            InstallZenjectBindings(injectables.OfType<ZenjectBinding>());
            extra?.Invoke(container);
            InstallInstallers();
        }

        private void Resolve()
        {
            if (hasResolved)
            {
                return;
            }

            hasResolved = true;
            container.ResolveRoots();
            PrepareKernel();
        }

        protected override void Start()
        {
            if (ProjectContext.HasInstance)
            {
                ProjectContext.Instance.InitializeKernel();
            }

            base.Start();
        }

        protected override void OnDestroy()
        {
            all.Remove(this);
            base.OnDestroy();
        }
    }
}
