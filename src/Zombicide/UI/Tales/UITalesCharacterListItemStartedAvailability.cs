/*
 * Shows its target only for a bound tales row whose first mission has been passed.
 */
namespace Selrolor.Zombicide.UI.Tales
{
    public sealed class UITalesCharacterListItemStartedAvailability : UIAvailability<UITalesCharacterListItemData>
    {
        #region Overrides of UIAvailability<UITalesCharacterListItemData>

        protected override bool GetAvailability()
        {
            return Data != null && Data.IsStarted;
        }

        #endregion
    }
}
