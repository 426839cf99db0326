using System;
using System.ComponentModel;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
    /// <summary>
    /// Project restarter
    /// </summary>
    public class ProjectRestarter : MonoBehaviour, INotifyPropertyChanged
    {
        #region Constants and Events

        /// <summary>
        /// Restart accepted event
        /// </summary>
        [SerializeField]
        public UnityEvent restartAccepted;

        /// <summary>
        /// Restart requested event
        /// </summary>
        [SerializeField]
        public UnityEvent restartRequested;
    
        /// <summary>
        /// Triggered when a property value changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Is project restart requested and not accepted yet
        /// </summary>
        public bool IsRestartRrquested { get; private set; }
    
        /// <summary>
        /// Last handled exception
        /// </summary>
        public Exception LastExecption { get; private set; }

        /// <summary>
        /// Restart accepted event
        /// </summary>
        public UnityEvent RestartAccepted
        {
            get
            {
                return restartAccepted;
            }
        }
    
        /// <summary>
        /// Restart requested event
        /// </summary>
        public UnityEvent RestartRequested
        {
            get
            {
                return restartRequested;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Request project restart
        /// </summary>
        public static void RequestRestart(Exception e = null)
        {
            // Reaches the restarter through the global container, so any code can request a
            // restart without holding a reference.
            ProjectRestarter projectRestarter = null;
            var container = ZenjectLocator.Container;
            if (container != null)
            {
                projectRestarter = container.TryResolve<ProjectRestarter>();
            }

            if (projectRestarter != null)
            {
                // Only the first request is recorded until AcceptRestart; later requests and their
                // exceptions are dropped without a log.
                if (!projectRestarter.IsRestartRrquested)
                {
                    projectRestarter.IsRestartRrquested = true;
                    // State is set before the event so listeners can read IsRestartRrquested and
                    // LastExecption.
                    projectRestarter.LastExecption = e;
                    projectRestarter.RestartRequested.Invoke();
                    // An empty property name tells binders that all properties changed.
                    projectRestarter.NotifyPropertyChanged(string.Empty);
                }
            }
            else
            {
                // Without the service the request is only logged; no restart happens.
                Debug.LogError(string.Format("[ProjectRestarter] Project restarter service is not defined. Project will not be restated! Error = {0}", e));
            }
        }

        /// <summary>
        /// Accept restart
        /// </summary>
        public void AcceptRestart()
        {
            // Clearing the flag reopens RequestRestart for the next request.
            IsRestartRrquested = false;
            LastExecption = null;
            RestartAccepted.Invoke();
            NotifyPropertyChanged(string.Empty);
        }
        
        /// <summary>
        /// Notifies subscribers of the property change.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
