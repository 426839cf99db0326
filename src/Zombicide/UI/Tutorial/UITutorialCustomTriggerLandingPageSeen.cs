using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> Use this script to trigger tutorial step when landing page window is seen. </summary>
    public sealed class UITutorialCustomTriggerLandingPageSeen : UITutorialCustomTrigger
    {
        /// <summary>
        /// Read once in Awake; the trigger does not update if the page is seen later.
        /// </summary>
        private void Awake()
        {
            this.IsTriggered = UIOneTimeWindowsManager.WasWindowSeen(UIWindowID.landing_page);
        }
    }
}
