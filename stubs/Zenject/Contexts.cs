// Replacement for the Zenject dependency-injection library (not Zenject's source): Context (installers, ZenjectBindings,
// IInitializable in Start, IDisposable on destroy), ProjectContext (one per program, from the Resources prefab
// "ProjectContext") and SceneContext (one per scene, its container a child of the ProjectContext's).

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UObject = UnityEngine.Object;

namespace Zenject
{
    public abstract class Context : MonoBehaviour
    {
        #region Serialized fields (filled by the scene / prefab)

        // run in this order, after the ScriptableObject installers
        public List<MonoInstaller> monoInstallers = new List<MonoInstaller>();

        // run first
        public List<ScriptableObjectInstaller> scriptableObjectInstallers = new List<ScriptableObjectInstaller>();

        // each copied under this context, injected and run last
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

        // null before it installs
        public abstract DiContainer Container { get; }

        #endregion

        #region Public methods

        public abstract IEnumerable<GameObject> GetRootGameObjects();

        #endregion

        #region Installing

        protected abstract void GetInjectableMonoBehaviours(List<MonoBehaviour> monoBehaviours);

        // each installer is injected before its InstallBindings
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

        // FromInstance to its own type, with the binding's identifier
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

                    // Only the component's concrete type is bound. Zenject's ZenjectBinding can
                    // bind its interfaces or base type instead, and can target another context; no
                    // such setting is read in this code.
                    Container.Bind(component.GetType()).WithId(identifier).FromInstance(component);
                }
            }
        }

        #endregion

        #region Lifecycle (what Zenject's kernel does)

        // bound locally, once per instance, in binding order
        protected void PrepareKernel()
        {
            // Only IInitializable and IDisposable are gathered, in binding order. Zenject's kernel
            // also calls ITickable, ILateTickable and IFixedTickable each frame and orders them by
            // execution-order bindings; this stub does neither.
            DiContainer container = Container;
            initializables = container.ResolveLocalUnique<IInitializable>();
            disposables = container.ResolveLocalUnique<IDisposable>();
            kernelReady = true;
        }

        // once per instance, in Start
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

        // errors are logged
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

    // made by Instance on first use: a copy of the prefab at Resources "ProjectContext" (else an empty one), kept with
    // DontDestroyOnLoad, installed and injected before any of its objects' Awake
    [DefaultExecutionOrder(-9999)]
    public class ProjectContext : Context
    {
        public const string ProjectContextResourcePath = "ProjectContext";

        private static ProjectContext instance;

        private DiContainer container;
        private bool initialized;

        // does not make one
        public static bool HasInstance
        {
            get { return instance != null; }
        }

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

        public static GameObject TryGetPrefab()
        {
            return Resources.Load<GameObject>(ProjectContextResourcePath);
        }

        public void EnsureIsInitialized()
        {
            Initialize();
        }

        public override IEnumerable<GameObject> GetRootGameObjects()
        {
            return new[] { gameObject };
        }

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

    // in its Awake (before the scene's other Awakes): a container under the ProjectContext's; binds itself and
    // ZenjectSceneLoader, runs the extra bindings, the scene's ZenjectBindings and the installers, injects the scene's
    // MonoBehaviours and resolves NonLazy bindings; IInitializable.Initialize runs in its Start
    [DefaultExecutionOrder(-9999)]
    public class SceneContext : Context
    {
        private static readonly List<SceneContext> all = new List<SceneContext>();

        // after its ZenjectBindings and before its installers; set by ZenjectSceneLoader, used once
        public static Action<DiContainer> ExtraBindingsInstallMethod;

        private DiContainer container;
        private bool hasInstalled;
        private bool hasResolved;

        // in the order they awoke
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

            // Install and Resolve always run in Awake here; Zenject's SceneContext runs them in
            // Awake only when its autoRun flag is set.
            Run();
        }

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

            // The only parent is the ProjectContext's container. Zenject's SceneContext can also
            // take parent scene contexts by contract name, which this stub does not support.
            container = new DiContainer(new[] { project.Container }) { Context = this };
            // This is always null, so objects made without a parent go to the scene's root.
            // Zenject's SceneContext can instead parent them under itself through its
            // parentNewObjectsUnderSceneContext setting.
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
