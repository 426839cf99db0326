/*
 * Shows the count of a bound currency reward, formatted by the shared numbers converter.
 */
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI
{
	public class UIRewardCountText : UITextView<BackendItemCount<ICurrency>>
	{
		#region Overrides of UITextView

		public override void Refresh()
		{
		    UIText.Format(UINumbersConverter.Convert(Data.Count));
		}

		#endregion
	}
}
