/*
 * Logs exceptions that the promise library reports as unhandled, by attaching a static handler to
 * its UnhandledException event. A static flag means only the first Awake across all instances
 * attaches the handler. Any later instance or scene reload adds nothing.
 */
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Loading
{
    /// <summary>
    /// Обработчик неотловленных ошибок в промисах
    /// </summary>
    [ScriptExecutionOrder(-20 * 1000)]
    public class ProjectUnhandledPromiseException : MonoBehaviour
    {
        #region Fields
        
        /// <summary>
        /// Предотвращение дублирования подписок
        /// </summary>
        private static bool isInitialized = false;

        #endregion

        #region Methods
        
        /// <summary>
        /// Обработчик ошибок
        /// </summary>
        private static void OnUnhandledException(object sender, ExceptionEventArgs e)
        {
            // Logs a formatted message and then the exception itself, so the stack trace also
            // reaches the console. Null args or a null exception still produce one error line.
            if (e != null && e.Exception != null)
            {
                Debug.LogError(string.Format("[Promise] Detected unhandled exception in promise with Error = {0}", e.Exception));
                Debug.LogException(e.Exception);
            }
            else
            {
                Debug.LogError("[Promise] Detected unhandled exception in promise with Error = Undefined");
            }
        }
        #endregion

        #region Engine methods
        
        /// <summary>
        /// Резгистрация обработчика
        /// </summary>
        private void Awake()
        {
            // Предотвращение подписки дважды
            if (isInitialized)
            {
                return;
            }
            
            // This class never detaches the handler, so it stays registered after the component is
            // destroyed.
            isInitialized = true;            
            Promise.UnhandledException += OnUnhandledException;// Регистрация обработчика
        }
        #endregion
    }
}
