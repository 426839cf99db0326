/*
 * Shows the localized mission name read from the "loc_name" property; when no text component or
 * mission info exists, the existing text is left unchanged.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionName : UITextView<IBackendMissionStaticInfo>
	{
		public override void Refresh()
		{
			if (null != UIText)
			{
				if (Data == null)
				{
					return;
				}
				UIText.Format(Data != null ? Zombicide.Localization.LocalizationManager.Localize(BackendHelpers.GetStringSafely(Data.Properties, "loc_name")) : string.Empty);
			}
		}
	}
}
