/*
 * Opens the warning bar window and fills it with a localized message that may be formatted. The
 * base action localizes the serialized key and applies string.Format with any parameters set
 * beforehand. It then opens the window and installs a UIWarningData into its children. Subclasses
 * set the parameters just before they call the base Execution.
 */
using Selrolor.Zombicide.Localization;
using UnityEngine;

using UIScavengeDiff = Selrolor.Zombicide.UI.Scavenge.UIScavengeDifficultyData;

namespace Selrolor.Zombicide.UI.WarningPopup
{
    public class UIWarningShowAction : UIAction
    {
        [SerializeField]
        private string _warningText;
        protected object[] parameters;
    
        public void SetParameters(params object[] parameters)
        {
            this.parameters = parameters;
        }
    
        protected override void Execution()
        {
            var windowsManager = UIWindowsManager.Instance;
            var warningWindow = windowsManager != null ? windowsManager.GetWindow(UIWindowID.warning_bar) : null;
            // Does nothing when there is no windows manager or no warning bar window.
            if (warningWindow == null)
            {
                return;
            }
            
            var localizedWarning = LocalizationManager.Localize(_warningText, null);

            // With null parameters the localized text is shown as it is; otherwise placeholders
            // such as {0} in it are replaced in order.
            if (parameters != null)
            {
                localizedWarning = string.Format(localizedWarning, parameters);
            }
            
            var data = new UIWarningData(localizedWarning);
            warningWindow.Open();
            UIContainer<UIWarningData>.InstallInChildren(warningWindow, data);
        }
    }
    
    /// <summary>
    /// Generic variant that only stores the installed data for subclasses.
    /// </summary>
    public class UIWarningShowAction<T> : UIWarningShowAction, IUIContainer<T>
    {
        protected T Data { get; private set; }

        public void Install(T value)
        {
            Data = value;
        }
    }
    
    public class UIWarningShowActionScavengeMissionLocked : UIWarningShowAction, IUIContainer<UIScavengeDiff>
    {
        UIScavengeDiff data;
        
        int requiredBuildingLevel;
        
        public void Install(UIScavengeDiff value)
        {
            data = value;
        }
    
        protected override void Execution()
        {
            // Replaces any earlier parameters with the required building level as text, so
            // SetParameters has no effect on this variant.
            this.parameters = new object[] { this.data.RequiredBuildingLevel.ToString() };
            base.Execution();
        }
    }
}
