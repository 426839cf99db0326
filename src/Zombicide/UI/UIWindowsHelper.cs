/*
 * Shows a text message in the shared info window. The localized variant resolves its key first and
 * passes the text on. ShowInfo then opens the info window and hands the text to its children
 * through a data container.
 */
using UnityEngine;

using Selrolor.Zombicide.UI.WarningPopup;
using Selrolor.Zombicide.Localization;

namespace Selrolor.Zombicide.UI
{
    public static class UIWindowsHelper
    {
        public static void ShowLocalizedInfo(string localizationKey)
        {
            string info = LocalizationManager.Localize(localizationKey, null);
            ShowInfo(info);
        }

        public static void ShowInfo(string info)
        {
            // With no manager instance, or no info window registered, the message is dropped
            // without any error here.
            UIWindowComponent window = UIWindowsManager.Instance != null ? UIWindowsManager.Instance.GetWindow(UIWindowID.info) : null;
            if (null == window)
            {
                return;
            }
            // The window is opened before the data is installed, so its children are active when
            // they receive the text.
            window.Open();
            UIContainer<UIInfoData>.InstallInChildren(window, new UIInfoData(info));
        }
    }
}
