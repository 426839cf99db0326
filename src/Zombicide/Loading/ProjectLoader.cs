using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
    /// <summary>
    /// Project loader
    /// </summary>
    public class ProjectLoader : GenericLoader
    {
        #region Helper classes
        /// <summary>
        /// Scene loading event
        /// </summary>
        public class SceneLoadingEvent : UnityEvent<string> { }
        #endregion

        #region Constants
        /// <summary>
        /// Transit scene name format
        /// </summary>
        private const string TRANSIT_SCENE_NAME_FORMAT = "TransitScene-{0}";
        #endregion

        #region Events
        /// <summary>
        /// Project disposed event
        /// </summary>
        [SerializeField]
        private UnityEvent projectDisposed;
    
        /// <summary>
        /// Project loaded event
        /// </summary>
        [SerializeField]
        private UnityEvent projectLoaded;
    
        /// <summary>
        /// Project loading event
        /// </summary>
        [SerializeField]
        private UnityEvent projectLoading;

        /// <summary>
        /// Project restarting event
        /// </summary>
        [SerializeField]
        private UnityEvent projectRestarting;

        /// <summary>
        /// Scene loading begin event
        /// </summary>
        private SceneLoadingEvent sceneLoadingBegin = new SceneLoadingEvent();

        /// <summary>
        /// Scene loaded end
        /// </summary>
        private SceneLoadingEvent sceneLoadingEnd = new SceneLoadingEvent();

        /// <summary>
        /// Project disposed event
        /// </summary>
        public UnityEvent ProjectDisposed
        {
            get
            {
                return projectDisposed;
            }
        }

        /// <summary>
        /// Project loaded event
        /// </summary>
        public UnityEvent ProjectLoaded
        {
            get
            {
                return projectLoaded;
            }
        }

        /// <summary>
        /// Project loading event
        /// </summary>
        public UnityEvent ProjectLoading
        {
            get
            {
                return projectLoading;
            }
        }

        /// <summary>
        /// Project restarting event
        /// </summary>
        public UnityEvent ProjectRestarting
        {
            get
            {
                return projectRestarting;
            }
        }

        /// <summary>
        /// Scene loading begin event
        /// </summary>
        public SceneLoadingEvent SceneLoadingBegin
        {
            get
            {
                return sceneLoadingBegin;
            }
        }

        /// <summary>
        /// Scene loading end event
        /// </summary>
        public SceneLoadingEvent SceneLoadingEnd
        {
            get
            {
                return sceneLoadingEnd;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Load scene routine
        /// </summary>
        /// <param name="sceneName"></param>
        /// <param name="extraBindings"></param>
        private IEnumerator LoadSceneRoutine(string sceneName, bool async, LoadSceneMode mode, Action<DiContainer> extraBindings)
        {
            // A null or empty name ends the routine before SceneLoadingBegin, so neither begin nor
            // end events fire.
            if (string.IsNullOrEmpty(sceneName))
            {
                yield break;
            }

            AsyncOperation loadingAsyncOperation = null;
            Scene currentScene = new Scene();
            Scene transitScene = new Scene();

            ZenjectSceneLoader zenjectSceneLoader = null;

            if (sceneLoadingBegin != null)
            {
                sceneLoadingBegin.Invoke(sceneName);
            }
            
            // The active scene's ZenjectSceneLoader is captured now, because non-additive loads
            // unload that scene below.
            currentScene = SceneManager.GetActiveScene();
            
            if (currentScene.isLoaded)
            {
                var container = ZenjectLocator.GetContainer(currentScene);
                if (container != null)
                {
                    zenjectSceneLoader = container.TryResolve<ZenjectSceneLoader>();
                }
            }

            // Переходная сцена создана для того, чтобы
            // при инициализации целевой сцены были
            // выгружены все остальные сцены
            if (SceneManager.sceneCount > 0 && mode != LoadSceneMode.Additive)
            {
                // Создаем и активируем переходную сцену, заранее выгружая все остальное
                var transitSceneName = string.Format(TRANSIT_SCENE_NAME_FORMAT, Guid.NewGuid().ToString("N"));
                // Unity refuses to unload the last loaded scene, so the empty transit scene stays
                // loaded while all others go. The GUID in "N" form, 32 hex digits, keeps its name
                // unique.
                transitScene = SceneManager.CreateScene(transitSceneName);
                SceneManager.SetActiveScene(transitScene);
                
                // Цикл выгрузки сцен
                for (var i = SceneManager.sceneCount - 1; i >= 0; i--)
                {
                    // Получаем текущую сцену
                    var scene = SceneManager.GetSceneAt(i);
                    
                    // Если это переходная сцена, то переходим к следующей
                    if (scene == transitScene)
                    {
                        continue;
                    }

                    // Если сцена полность активирована, то выгружаем
                    if (scene.isLoaded)
                    {
                        // Counting down keeps lower indices valid once an awaited unload drops a
                        // scene. In synchronous mode unloads are only started, so scenes may still
                        // be unloading when the target load begins.
                        if (@async)
                        {
                            yield return SceneManager.UnloadSceneAsync(scene);// ждем полной выгрузки сцены
                        }
                        else
                        {
                            SceneManager.UnloadSceneAsync(scene); // сразу продолжаем
                        }
                    }
                }
                
                // Активация сборщика мусора и ассетов
                GC.Collect();
                // Finalizers are drained first so objects they release are unreferenced before
                // UnloadUnusedAssets sweeps assets left by the unloaded scenes.
                GC.WaitForPendingFinalizers();
                var unloadUnusedAssetsAsyncOperation = UnityEngine.Resources.UnloadUnusedAssets();
                // Synchronous mode does not wait for the asset sweep.
                if (@async)
                {
                    yield return unloadUnusedAssetsAsyncOperation;
                }
            }
            
            // Стадартный процесс загрузки сцены
            if (zenjectSceneLoader != null)
            {
                // Going through ZenjectSceneLoader passes extraBindings to the new scene's
                // container; the plain SceneManager path below drops them.
                if (@async)
                {
                    loadingAsyncOperation = zenjectSceneLoader.LoadSceneAsync(sceneName, mode, extraBindings);
                    // Must stay true: with false the operation halts before activation and this
                    // yield never returns.
                    loadingAsyncOperation.allowSceneActivation = true;
                    yield return loadingAsyncOperation;
                }
                else
                {
                    zenjectSceneLoader.LoadScene(sceneName, mode, extraBindings);
                }
            }
            else
            {
                if (@async)
                {
                    loadingAsyncOperation = SceneManager.LoadSceneAsync(sceneName, mode);
                    loadingAsyncOperation.allowSceneActivation = true;
                    yield return loadingAsyncOperation;
                }
                else
                {
                    // A synchronous LoadScene completes on the next frame, which the isLoaded wait
                    // below covers.
                    SceneManager.LoadScene(sceneName, mode);
                }
            }

            // проверяем, загружены ли сцены полностью
            // если нет - ждем пока это не случится
            currentScene = SceneManager.GetSceneByName(sceneName);
            // GetSceneByName returns an invalid scene when no loaded scene has that name; then
            // there is nothing to wait for.
            if (currentScene.IsValid())
            {
                while (!currentScene.isLoaded)
                {
                    yield return null;
                }
            }

            // если переходная сцена еще не выгружена, выгружаем её 
            if (currentScene.isLoaded && transitScene.isLoaded)
            {
                // Additive loads never create the transit scene, and its default value reports not
                // loaded, so this step is skipped for them.
                if (@async)
                {
                    yield return SceneManager.UnloadSceneAsync(transitScene);
                }
                else
                {
                    SceneManager.UnloadSceneAsync(transitScene);
                }
            }

            if (currentScene.isLoaded)
            {
                var container = ZenjectLocator.GetContainer(currentScene);
                if (container != null)
                {
                    var sceneLoader = container.TryResolve<SceneLoader>();
                    if (sceneLoader != null)
                    {
                        // Waits for the new scene's SceneLoader, but only while this project
                        // loader stays done; a project reload in the meantime ends the wait.
                        while (sceneLoader != null && !sceneLoader.IsDone && IsDone)
                        {
                            yield return null;
                        }
                    }
                }
            }

            // Raised even when the target scene could not be found.
            if (sceneLoadingEnd != null)
            {
                sceneLoadingEnd.Invoke(sceneName);
            }
        }
        #endregion

        #region Progress management methods
        /// <summary>
        /// Execute routine
        /// </summary>
        protected override IEnumerator ExecuteRoutine(Func<bool> validation)
        {
            // The pending restart is accepted before loading, which clears LastExecption and lets
            // a new RequestRestart register during this load.
            if (projectRestarter != null && projectRestarter.IsRestartRrquested)
            {
                projectRestarter.AcceptRestart();
            }

            projectLoading.Invoke();
            // Yielding the base routine runs it as a nested coroutine, so ProjectLoaded fires only
            // after it finishes.
            yield return base.ExecuteRoutine(validation);
            projectLoaded.Invoke();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Load scene once with current progress management
        /// </summary>
        /// <param name="sceneName"></param>
        /// <param name="mode"></param>
        /// <param name="extraBindings"></param>
        public void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single, Action<DiContainer> extraBindings = null)
        {
            // Runs as a coroutine even in synchronous mode, since unloading and loading still span
            // frames; callers get no handle to wait on.
            StartCoroutine(LoadSceneRoutine(sceneName, false, mode, extraBindings));
        }

        /// <summary>
        /// Load scene once asynchronously with current progress management
        /// </summary>
        /// <param name="sceneName"></param>
        /// <param name="mode"></param>
        /// <param name="extraBindings"></param>
        public Coroutine LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single, Action<DiContainer> extraBindings = null)
        {
            return StartCoroutine(LoadSceneRoutine(sceneName, true, mode, extraBindings));
        }

        /// <summary>
        /// Disspose project loader
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            // Raised after the base dispose; SceneLoader listens here and disposes itself in turn.
            projectDisposed.Invoke();
        }

        /// <summary>
        /// Reload project
        /// </summary>
        public override void Reload()
        {
            base.Reload();
            // SceneLoader subscribes its Reload to this event, so scene loaders reload after
            // base.Reload has run here.
            projectRestarting.Invoke();
        }

        #endregion
    }
}
