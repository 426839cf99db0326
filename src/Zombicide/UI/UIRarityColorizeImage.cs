/*
 * Tints the view's image with the color of the bound rarity, and does nothing when either the
 * rarity or the image is missing.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
	public class UIRarityColorizeImage : UIImageView<IRarity>
	{
		#region Implementation of UIView

		public override void Refresh()
		{
			if(Data != null && UIImage != null)
			{
				UIImage.color = UI.Constants.UIRarityConstants.GetRarityColor(Data.Id);
			}
		}

		#endregion
	}
}
