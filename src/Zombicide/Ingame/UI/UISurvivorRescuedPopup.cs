/*
 * Fills the popup's description text with the localized string for the given key.
 */
using Selrolor.Zombicide.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UISurvivorRescuedPopup : MonoBehaviour
    {
        [SerializeField]
        private Text description;

        public void SetDescription(string descriptionLocalizationKey)
        {
            description.text = LocalizationManager.Localize(descriptionLocalizationKey);
        }
    }
}
