using UnityEngine;
using Selrolor.Playlive.Logging;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> This UI Availability if used to lock or unlock components if defined mission has passed or not . </summary>
    public sealed class UITutorialMissionPassedAvailability : UIAvailability<bool>
    {
        /// <summary> Id of mission to check. </summary>
        [SerializeField]
        private string missionId;

        /// <summary>
        /// Null while the id is empty or the backend is missing or uninitialized, so callers must
        /// handle null.
        /// </summary>
        public IBackendMission Mission
        {
            get
            {
                if (string.IsNullOrEmpty(this.missionId)) return (null);
                if (BackendManager.Instance == null || !BackendManager.Instance.IsInitialized) return (null);
                
                return BackendHelpers.GetValueSafely(
                    BackendManager.Instance.Data.Missions, 
                    this.missionId, default);
            }
        }

        protected override bool GetAvailability()
        {
            // With the tutorial disabled everything is available. Otherwise a missing mission
            // counts as not passed, which keeps the component locked.
            if (Parameters.DisabledTutorial)
                return (true);
            return this.Mission?.IsMissionPassed ?? false;
        }
    }
}
