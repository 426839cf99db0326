/*
 * Runs a list of loading handlers one after another and reports whether the whole run has
 * finished. Each run owns a fresh token object. The coroutine checks that its token is still
 * current before each handler and after every frame it waits, so clearing or replacing the token
 * ends the run without StopCoroutine. Handlers are initialized once before running and disposed in
 * reverse order on Dispose. Dispose is called by Reload and whenever the ProjectRestarter requests
 * a restart.
 */
using System;
using System.Collections;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Loading {
    public class GenericLoader : MonoBehaviour, IDisposable {
        /// <summary>
        /// Token of the current run; null means no run is in progress.
        /// </summary>
        protected object coroutineValidationObject;
        [SerializeField]
        protected LoaderHandler[] handlers;
        protected bool isInitialized;
        [Zenject.InjectAttribute]
        protected Selrolor.Zombicide.Loading.ProjectRestarter projectRestarter;
        public bool IsDone { get; protected set; }

        protected virtual void DisposeHandlers() {
            if (!isInitialized) {
                return;
            }
            isInitialized = false;
            // Reverse order disposes later handlers before the handlers that ran ahead of them.
            for (int i = handlers.Length - 1; i >= 0; i--) {
                IDisposable disposable = handlers[i] as IDisposable;
                if (disposable == null) {
                    continue;
                }
                disposable.Dispose();
            }
        }

        protected virtual IEnumerator ExecuteHandlers(Func<bool> validation) {
            if (handlers.Length == 0) {
                yield break;
            }
            // A handler that never reaches IsDone holds the loader here until the token changes.
            foreach (LoaderHandler handler in handlers) {
                if (!validation()) {
                    yield break;
                }
                if (handler == null) {
                    continue;
                }
                handler.Execute();
                while (!handler.IsDone) {
                    yield return null;
                    if (!validation()) {
                        yield break;
                    }
                }
            }
        }

        protected virtual IEnumerator ExecuteRoutine(Func<bool> validation) {
            // One frame passes before handlers are initialized, and the token is checked again in
            // case the run was stopped in the meantime.
            yield return null;
            if (!validation()) {
                yield break;
            }
            InitializeHandlers();
            yield return ExecuteHandlers(validation);
            if (!validation()) {
                yield break;
            }
            IsDone = true;
            // Clearing the token marks the run as finished, so StartExecuteCoroutine can start
            // another one.
            coroutineValidationObject = null;
        }

        protected virtual void InitializeHandlers() {
            if (isInitialized) {
                return;
            }
            isInitialized = true;
            for (int i = 0; i < handlers.Length; i++) {
                LoaderHandler handler = handlers[i];
                if (handler == null) {
                    continue;
                }
                handler.Initialize();
            }
        }

        protected void StartExecuteCoroutine() {
            if (coroutineValidationObject != null) {
                return;
            }
            object localCoroutineValidationObject = coroutineValidationObject = new object();
            // The lambda captures this run's token. Reload during run A sets the field to null and
            // then to a new token B, so A's check compares A with B, fails, and A exits.
            StartCoroutine(ExecuteRoutine(() => object.ReferenceEquals(localCoroutineValidationObject, coroutineValidationObject)));
        }

        protected void StopExecuteCoroutine() {
            if (coroutineValidationObject == null) {
                return;
            }
            coroutineValidationObject = null;
        }

        protected virtual void Start() {
            if (projectRestarter != null) {
                projectRestarter.RestartRequested.AddListener(Dispose);
            }
            StartExecuteCoroutine();
        }

        protected virtual void OnDestroy() {
            if (projectRestarter != null) {
                projectRestarter.RestartRequested.RemoveListener(Dispose);
            }
        }

        public virtual void Dispose() {
            // Returns early unless a run has finished, handlers are initialized or a run is in
            // progress, so repeated restart callbacks do nothing twice.
            bool isActive = IsDone || isInitialized || coroutineValidationObject != null;
            if (!isActive) {
                return;
            }
            IsDone = false;
            StopExecuteCoroutine();
            DisposeHandlers();
        }

        public virtual void Reload() {
            Dispose();
            StartExecuteCoroutine();
        }
    }
}
