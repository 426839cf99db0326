/*
 * Writes the localized mission description, looked up under the "loc_description" property key,
 * into the TextMeshPro text. The text is left untouched when there is no text component or no
 * mission info.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionDescription : UITextMeshProView<IBackendMissionStaticInfo>
	{
		public override void Refresh()
		{
			if (null != UIText)
			{
				if (Data == null)
				{
					return;
				}
				this.FormatText(Data != null ? Zombicide.Localization.LocalizationManager.Localize(BackendHelpers.GetStringSafely(Data.Properties, "loc_description")) : string.Empty);
			}
		}
	}
}
