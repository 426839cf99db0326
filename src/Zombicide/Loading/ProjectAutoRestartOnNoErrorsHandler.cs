/*
 * Starts an automatic project reload after a restart request that carries no exception. Start
 * subscribes Handle to the restarter's RestartRequested event, and OnDestroy removes it. Handle
 * checks the request's exception and starts a coroutine that waits one frame before calling Reload
 * on the project loader. If injection left either service null, it is resolved from the container
 * located for this component.
 */
using System.Collections;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
    /// <summary>
    /// Тригер, который повторно запускает приложение, если запрос перезапуска пришел без ошибки
    /// </summary>
    public class ProjectAutoRestartOnNoErrorsHandler : MonoBehaviour
    {
        #region Properties

        [Inject] private ProjectLoader projectLoader;

        [Inject] private ProjectRestarter projectRestarter;
        #endregion

        #region Methods

        /// <summary>
        /// Обработчик события перезапуска проекта
        /// </summary>
        private void Handle()
        {
            // A request made with an exception is skipped here, so only error-free restart
            // requests reload the project automatically.
            if (projectRestarter.LastExecption != null)
            {
                return;
            }
            
            StartCoroutine(HandleCoroutine());
        }

        /// <summary>
        /// Обработчик события перезапуска проекта (индивидульным корутином)
        /// </summary>
        private IEnumerator HandleCoroutine()
        {
            // StartCoroutine runs this body right away up to the first yield, so this defers
            // Reload to the next frame, after the RestartRequested invocation has returned.
            yield return null;

            // Fallback for when injection did not fill the field. If no container or binding is
            // found, nothing is reloaded.
            if (projectLoader == null)
            {
                var container = ZenjectLocator.GetContainer(this);
                if (container != null)
                {
                    projectLoader = container.TryResolve<ProjectLoader>();
                }
            }

            if (projectLoader != null)
            {
                projectLoader.Reload();
            }
        }

        #endregion

        #region Engine methods
        /// <summary>
        /// Engine method
        /// </summary>
        private void Start()
        {
            // Same fallback as in HandleCoroutine. Without a restarter no listener is added, and
            // the component stays inert.
            if (projectRestarter == null)
            {
                var container = ZenjectLocator.GetContainer(this);
                if (container != null)
                {
                    projectRestarter = container.TryResolve<ProjectRestarter>();
                }
            }

            if (projectRestarter != null)
            {
                projectRestarter.RestartRequested.AddListener(Handle);
            }
        }

        /// <summary>
        /// Engine method
        /// </summary>
        private void OnDestroy()
        {
            if (projectRestarter != null)
            {
                projectRestarter.RestartRequested.RemoveListener(Handle);
            }
        }
        #endregion
    }
}
