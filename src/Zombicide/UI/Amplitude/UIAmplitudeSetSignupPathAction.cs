using UnityEngine;
using Selrolor.Zombicide.Services.AmplitudeSDK.Handlers;

namespace Selrolor.Zombicide.UI.Amplitude
{
    /// <summary>
    /// UI Action to change signup path amplitude parameter
    /// </summary>   
    public class UIAmplitudeSetSignupPathAction : UIAction
    {
        [SerializeField]
        private string signupPath;

        public UIAmplitudeSetSignupPathAction() { }

        /// <summary>
        /// The serialized signupPath is passed through as is, with no check for an empty value.
        /// </summary>
        protected override void Execution()
        {
            AmplitudeNordadexEventsHandler.SetConnectPath(signupPath);
        }
    }
}
