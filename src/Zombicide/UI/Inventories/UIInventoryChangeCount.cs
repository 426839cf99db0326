/*
 * Formats the bound inventory change's delta into the text when a text component is set.
 */
using Selrolor.Zombicide.Backend.Inventories;
namespace Selrolor.Zombicide.UI.Inventories
{
	public class UIInventoryChangeCount : UITextView<BackendInventoryChange>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				UIText.Format(Data.Delta);
			}
		}
	}
}
