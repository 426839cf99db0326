using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
    /// <summary>
    /// Scene loader
    /// </summary>
    public class SceneLoader : GenericLoader
    {
        /// <summary>
        /// May stay null; every use is guarded, and the scene loader then runs without waiting on
        /// the project.
        /// </summary>
        [Inject]
        private ProjectLoader projectLoader;

        #region Events
        /// <summary>
        /// Scene disposed event
        /// </summary>
        [SerializeField]
        private UnityEvent sceneDisposed;

        /// <summary>
        /// Scene loaded event
        /// </summary>
        [SerializeField]
        private UnityEvent sceneLoaded;

        /// <summary>
        /// Scene loading event
        /// </summary>
        [SerializeField]
        private UnityEvent sceneLoading;

        /// <summary>
        /// Scene restarting event
        /// </summary>
        [SerializeField]
        private UnityEvent sceneRestarting;

        /// <summary>
        /// Scene disposed event
        /// </summary>
        public UnityEvent SceneDisposed
        {
            get
            {
                return sceneDisposed;
            }
        }

        /// <summary>
        /// Scene loaded event
        /// </summary>
        public UnityEvent SceneLoaded
        {
            get
            {
                return sceneLoaded;
            }
        }

        /// <summary>
        /// Scene loading event
        /// </summary>
        public UnityEvent SceneLoading
        {
            get
            {
                return sceneLoading;
            }
        }

        /// <summary>
        /// Scene restarting event
        /// </summary>
        public UnityEvent SceneRestarting
        {
            get
            {
                return sceneRestarting;
            }
        }
        #endregion
        #region Progress managementmethods
    
        /// <summary>
        /// Execute handlers
        /// </summary>
        /// <param name="validation"></param>
        protected override IEnumerator ExecuteHandlers(Func<bool> validation)
        {
            // Ждем окончания загрузки проекта
            if (projectLoader != null)
            {               
                // Handlers wait until the project loader is done. Validation is checked after each
                // frame; a failed check ends the routine without running the base handlers.
                while (!projectLoader.IsDone)
                {
                    yield return null;
                
                    if (!validation())
                    {
                        yield break;
                    }
                }
            }
            
            yield return base.ExecuteHandlers(validation);
        }

        /// <summary>
        /// Execute routine
        /// </summary>
        /// <param name="validation"></param>
        protected override IEnumerator ExecuteRoutine(Func<bool> validation)
        {
            // SceneLoading and SceneLoaded bracket the base routine, which runs as a nested
            // coroutine.
            sceneLoading.Invoke();
            yield return base.ExecuteRoutine(validation);
            sceneLoaded.Invoke();
        }

        /// <summary>
        /// Subscribe to project context events
        /// </summary>
        protected override void Start()
        {
            if (projectLoader != null)
            {
                // Project dispose and restart cascade into this scene loader.
                projectLoader.ProjectDisposed.AddListener(Dispose);
                projectLoader.ProjectRestarting.AddListener(Reload);
            }

            base.Start();
        }

        /// <summary>
        /// Unsubscribe to project context events
        /// </summary>
        protected override void OnDestroy()
        {
            if (projectLoader != null)
            {
                // Method-group delegates compare equal by target and method, so these calls remove
                // the listeners added in Start.
                projectLoader.ProjectDisposed.RemoveListener(Dispose);
                projectLoader.ProjectRestarting.RemoveListener(Reload);
            }

            base.OnDestroy();
        }
    
        /// <summary>
        /// Disspose scene loader
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            sceneDisposed.Invoke();
        }

        /// <summary>
        /// Reload scene
        /// </summary>
        public override void Reload()
        {
            base.Reload();
            sceneRestarting.Invoke();
        }
        #endregion
    }
}
