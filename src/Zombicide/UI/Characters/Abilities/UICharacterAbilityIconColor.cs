/*
 * Tints an ability image by its unlock level and can keep the image's current alpha.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Characters.Abilities
{
	public class UICharacterAbilityIconColor : UIImageView<UICharacterAbilityData>
	{
		[SerializeField]
		private bool _useImageAlpha;

		public override void Refresh()
		{
			if (UIImage != null)
			{
				// Level 0 is blue, 1 yellow and 2 orange; every other value, including negatives
				// and 3 or more, falls through to red.
				Color color =
					(Data.unlockLevel == 0) ? UICharacterAbilityHelper.ICON_BLUE_COLOR :
					(Data.unlockLevel == 1) ? UICharacterAbilityHelper.ICON_YELLOW_COLOR :
					(Data.unlockLevel == 2) ? UICharacterAbilityHelper.ICON_ORANGE_COLOR :
					UICharacterAbilityHelper.ICON_RED_COLOR;

				if (_useImageAlpha)
				{
					// Keeps the image's existing transparency instead of the palette's full
					// opacity.
					color = new Color(color.r, color.g, color.b, UIImage.color.a);
				}

				UIImage.color = color;
			}
		}
	}
}
