/*
 * Fills the text by passing two values, in this order, to its Format: the localized mission name
 * from the "loc_name" property, then the length label from the constants helper. Nothing happens
 * without a text component or mission info.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.UI.Constants;
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionNameLength : UITextView<IBackendMissionStaticInfo>
	{
		public override void Refresh()
		{
			if (null != UIText)
			{
				if (Data == null)
				{
					return;
				}
				var name = Zombicide.Localization.LocalizationManager.Localize(BackendHelpers.GetStringSafely(Data.Properties, "loc_name"));

				var length = UIMissionsConstants.LengthText(Data.Length);
				UIText.Format(name, length);
			}
		}
	}
}
