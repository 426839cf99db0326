/*
 * Writes the warning data's text into the TextMeshPro label, skipping null text or a missing
 * label.
 */
using TMPro;

namespace Selrolor.Zombicide.UI.WarningPopup
{
	public class UIWarningText : UITextMeshProView<UIWarningData>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				if (Data.WarningText != null)
				{
					FormatText(Data.WarningText);
				}
			}
		}
	}
}
