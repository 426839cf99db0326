using Selrolor.Zombicide.Services.AmplitudeSDK.Handlers;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> Use this script to trigger tutorial step when the amplitude screen disabled is fired with defined screen id. </summary>
    public class UITutorialCustomTriggerScreenDisabled : UITutorialCustomTrigger
    {
        /// <summary> Screen ID to track. </summary>
        [SerializeField]
        private string screenId = default;

        private void Awake()
        {
            // The static event is subscribed in Awake and removed in OnDestroy, so it keeps
            // listening while the component is disabled.
            AmplitudeScreenDisplayEventHandler.ScreenDisabled += ScreenDisabled;
        }

        private void OnDestroy()
        {
            AmplitudeScreenDisplayEventHandler.ScreenDisabled -= ScreenDisabled;
        }

        /// <summary>
        /// Null or empty ids are ignored, so an unset screenId never matches. Once true, the
        /// trigger is never reset here.
        /// </summary>
        private void ScreenDisabled(string id)
        {
            if (id!=null && id!= string.Empty && this.screenId == id)
            {
                this.IsTriggered = true;
            }
        }
    }
}
