/*
 * Carries the already-localized text that the warning popup shows.
 */
namespace Selrolor.Zombicide.UI.WarningPopup
{
    public struct UIWarningData
    {
        public string WarningText;

        public UIWarningData(string warningText)
        {
            WarningText = warningText;
        }
    }
}
