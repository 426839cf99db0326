/*
 * Shows an ability level's localised name, looked up from its "loc_name" property.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;

namespace Selrolor.Zombicide.UI.Characters.Abilities
{
	public class UICharacterAbilityName : UITextView<IAbilityLevel>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				// Without data the text keeps its previous content rather than being cleared.
				if (Data == null)
				{
					return;
				}

				UIText.Format(LocalizationManager.Localize(Data.Properties.GetStringSafely("loc_name")));
			}
		}
	}
}
