/*
 * Polls the backend scavenge data at most once per second of real time. Each time it asks the data
 * to update its state, but only when the backend manager exists and the scavenge data reports it
 * is initialized.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Backend.UI.Scavenge
{
    public class UIScavengeAutoUpdateStateHandler : MonoBehaviour
    {
        #region Attributes

        private float nextUpdateTime;

        #endregion

        #region Unity methods

        private void Start()
        {
            // nextUpdateTime starts at zero, so this first call polls straight away instead of
            // waiting a frame.
            Update();
        }

        private void Update()
        {
            if(Time.unscaledTime < nextUpdateTime)
                return;
            
            // The next poll time is set before the backend checks, so a missing or uninitialized
            // backend is retried only one second later.
            nextUpdateTime = Time.unscaledTime + 1f;
            
            var backendManager = Tools.Singleton<BackendManager>.Instance;

            if (backendManager == null)
                return;

            var backendScavenge = Tools.Singleton<BackendManager>.Instance.Data.Scavenge;

            if (backendScavenge == null || !backendScavenge.IsInitialized)
            {
                return;
            }

            backendScavenge.UpdateState();
        }

        #endregion
    }
}
