using Selrolor.Zombicide.Services.AmplitudeSDK.Handlers;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> Use this script to trigger tutorial step when the amplitude screen enabled is fired with defined screen id. </summary>
    public class UITutorialCustomTriggerScreenEnabled : UITutorialCustomTrigger
    {
        /// <summary> Screen ID to track. </summary>
        [SerializeField]
        private string screenId = default;

        private void Awake()
        {
            // The static event is subscribed in Awake and removed in OnDestroy, so it keeps
            // listening while the component is disabled.
            AmplitudeScreenDisplayEventHandler.ScreenEnabled += OnScreenEnabledFired;
        }

        private void OnDestroy()
        {
            AmplitudeScreenDisplayEventHandler.ScreenEnabled -= OnScreenEnabledFired;
        }

        /// <summary>
        /// Null or empty ids are ignored, so an unset screenId never matches. Once true, the
        /// trigger is never reset here.
        /// </summary>
        private void OnScreenEnabledFired(string id)
        {
            if (id != null && id != string.Empty && this.screenId == id)
            {
                this.IsTriggered = true;
            }
        }
    }
}
