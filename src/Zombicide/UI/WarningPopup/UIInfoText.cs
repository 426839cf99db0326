/*
 * Writes the bound info string into the text, skipping a null string.
 */
namespace Selrolor.Zombicide.UI.WarningPopup
{
	public class UIInfoText : UITextMeshProView<UIInfoData>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				if (Data.Info != null)
				{
					FormatText(Data.Info);
				}
			}
		}
	}
}
