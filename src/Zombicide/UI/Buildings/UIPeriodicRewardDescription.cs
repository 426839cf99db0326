/*
 * Shows a periodic reward's localized description, read from its "loc_description" property.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.PeriodicRewards;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;
using Warning = Selrolor.Warning;

namespace Selrolor.Zombicide.UI.Buildings
{
	public class UIPeriodicRewardDescription : UITextView<IBackendPeriodicReward>
	{
		public override void Refresh()
		{
			// Does nothing until both the text component and the reward are bound.
			if (null == UIText || Data == null)
			{
				return;
			}
			
			UIText.Format(LocalizationManager.Localize(Data.Properties.GetStringSafely("loc_description")));
		}
	}
}
