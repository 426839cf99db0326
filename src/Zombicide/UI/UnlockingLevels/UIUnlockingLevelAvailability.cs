/*
 * Decides whether a configured unlocking level is open, and always reports it open while the
 * tutorial is disabled. On its first enable, a coroutine waits for the backend manager to finish
 * initializing. It then subscribes to Parameters change events and installs the backend's
 * unlocking-levels catalog. After that, each Parameters change triggers a refresh. GetAvailability
 * can also install the catalog itself if it is still missing. The three overrides that return true
 * allow refreshes on enable, while inactive, and when the state has not changed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.UnlockingLevels;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.UnlockingLevels
{
    public class UIUnlockingLevelAvailability : UIAvailability<IBackendUnlockingLevelsCatalog>
    {
        [SerializeField]
		private ConstantsUnlockingLevels.Type unlockingLevel;
        /// <summary>
        /// Set once the coroutine has subscribed and installed. It stops the coroutine from being
        /// started again on later enables, and tells OnDestroy whether there is a subscription to
        /// remove.
        /// </summary>
        private bool isStartFinished;
        private BackendManager backendManager;
        private BackendData backendData;
    
        public ConstantsUnlockingLevels.Type UnlockingLevel
        {
            get { return unlockingLevel; }
        }
    
        protected override void OnEnable()
        {
            base.OnEnable();
			if (!isStartFinished)
			{
				StartCoroutine(StartingCorutine());
			}
        }
    
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (isStartFinished)
            {
                Parameters.PropertyChanged -= OnParametersPropertyChanged;
            }
        }
        
        protected override bool IsRefreshableWhenStateIsNotChanged()
        {
            return true;
        }
    
        protected override bool IsRefreshableInInactiveState()
        {
            return true;
        }
    
        protected override bool IsRefreshableOnEnable()
        {
            return true;
        }
    
        protected override bool GetAvailability()
        {
            if (Parameters.DisabledTutorial)
            {
                return true;
            }
    
            if (Data == null)
            {
                // The manager is fetched again only when a cached reference is missing, so this
                // path also works before the coroutine has finished.
                if (backendManager == null || backendData == null)
                {
                    backendManager = Singleton<BackendManager>.Instance;
                    backendData = backendManager != null ? backendManager.Data : null;
                }
    
                Install(backendData != null ? backendData.UnlockingLevels : null);
            }
    
            // Stays false when the backend supplies no catalog.
            return Data != null && Data.IsUnlockingLevelAvailable(unlockingLevel);
        }
        
        private IEnumerator StartingCorutine()
        {
			backendManager = Singleton<BackendManager>.Instance;
			// With no manager instance the loop ends at once, and null data is installed.
			while(backendManager != null && !backendManager.IsInitialized)
			{
				yield return null;
			}
            Parameters.PropertyChanged += OnParametersPropertyChanged;
            backendData = backendManager != null ? backendManager.Data : null;
            Install(backendData != null ? backendData.UnlockingLevels : null);
            isStartFinished = true;
        }
        
        private void OnParametersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Refresh();
        }
    }
}
