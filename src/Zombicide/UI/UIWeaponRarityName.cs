/*
 * Writes the localized rarity name into the text, using the rarity's loc_name property as the key.
 * A missing text, data or rarity leaves the text unchanged.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;

namespace Selrolor.Zombicide.UI
{
	public class UIWeaponRarityName : UITextView<IWeaponStaticInfo>
	{
		public override void Refresh()
		{
			if (this.UIText != null)
			{
				if (Data == null)
				{
					return;
				}
				if (Data.Rarity == null)
				{
					return;
				}
				this.UIText.Format(LocalizationManager.Localize(Data.Rarity.Properties.GetStringSafely("loc_name")));
			}
		}
	}
}
