using System;
using System.Collections;
using RSG;
using UnityEngine;
using UnityEngine.Events;
using Zenject;
using Debug = UnityEngine.Debug;

namespace Selrolor.Zombicide.Loading
{
    /// <summary>
    /// Проеврка интернет подключения при переключении приложения из пасссивного состояния в активное
    /// </summary>
    public class ProjectReconnector : MonoBehaviour
    {
        #region Properties

        /// <summary>
        /// Требуется повторное подключение
        /// </summary>
        public UnityEvent ReconnectRequred
        {
            get
            {
                return reconnectRequred;
            }
        }

        [Inject]
        private ProjectLoader projectLoader;

        [Inject]
        private ProjectRestarter projectRestarter;


        /// <summary>
        /// Игнорировать все переключения приложения из пасссивного состояния в активное
        /// </summary>
        public bool IgnoreAllApplicationPauses { get; set; }

        /// <summary>
        /// Проигнорировать только следующее переключение приложения из пасссивного состояния в активное
        /// </summary>
        public bool IgnoreNextApplicationPause { get; set; }

        /// <summary>
        /// Требуется повторное подключение
        /// </summary>
        [SerializeField]
        public UnityEvent reconnectRequred;

        #endregion

        #region Engine methods

        /// <summary>
        /// Engine method
        /// </summary>
        private void OnDisable()
        {
            isPaused = false;
            pauseBeginTime = new DateTime();
        }

        /// <summary>
        /// Engine method
        /// </summary>
        private void OnApplicationFocus(bool focusStatus)
        {
            OnApplicationPause(!focusStatus);
        }

        /// <summary>
        /// Engine method
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
        
        }
        #endregion

        /// <summary>
        /// Reconnecting coroutine
        /// </summary>
        /// <param name="promise"></param>
        private IEnumerator ReconnectCoroutine(Promise promise, float delay)
        {
            Exception error = null;
            var startTime = Time.unscaledTime;

            #if !DISABLE_CHECK_INTERNET_REACHABILITY
            if (error == null && Application.internetReachability == NetworkReachability.NotReachable)
            {
                error = new NoInternetConnectionException(InternetAvailability.NotReachable);
            }
            #endif

            var usedTime = Time.unscaledTime - startTime;
            
            if (delay > usedTime)
            {
                yield return new WaitForSecondsRealtime(delay - usedTime);
            }
            
            if (error == null)
            {
                promise.Resolve();
            }
            else
            {
                Debug.LogError(string.Format("[ProjectReconnector] Reconnecting project failed with Error = {0}", error));
                promise.Reject(error);
            }
        }

        private bool isPaused;

        private DateTime pauseBeginTime;

        /// <summary>
        /// Try to reconnect project
        /// </summary>
        /// <param name="delay"></param> 
        public IPromise Reconnect(float delay = 0)
        {
            var promise = new Promise();
            StartCoroutine(ReconnectCoroutine(promise, delay));
            return promise;
        }
    }
}
