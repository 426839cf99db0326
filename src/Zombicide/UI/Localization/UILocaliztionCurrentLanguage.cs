/*
 * Shows the current localization language on a Text and refreshes it each time LocalizationManager
 * raises OnLocalize.
 */
using Selrolor.Zombicide.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Localization
{
    public class UILocaliztionCurrentLanguage : UIRefreshable
    {
        [SerializeField]
        Text uiText;

        public Text UIText
        {
            get
            {
                return uiText;
            }
            set
            {
                // Reassigning the same Text returns early and skips a needless refresh.
                if (value == uiText)
                {
                    return;
                }

                uiText = value;

                RefreshOnlyWhenEnabledAndStarted();
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            if (UIText != null)
            {
                UIText.Format(LocalizationManager.LocalizationProvider.CurrentLanguage);
            }
        }
        /// <summary>
        /// The Text is resolved before base.Start runs, so any refresh that base.Start triggers
        /// already has a target. The OnLocalize subscription is made afterwards.
        /// </summary>
        protected override void Start()
        {
            if (uiText == null)
            {
                uiText = GetComponent<Text>();
            }

            if (uiText == null)
            {
                UnityEngine.Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg(nameof(uiText)), this);
            }

            base.Start();
            LocalizationManager.OnLocalize += Refresh;
        }
    }
}
