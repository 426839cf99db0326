/*
 * Shows the level's health after passing it through UINumbersConverter; with no data the text is
 * unchanged.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
	public class UICharacterLevelHealth : UITextMeshProView<ICharacterLevel>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				if (Data == null)
				{
					return;
				}
				
				FormatText(UINumbersConverter.Convert(Data.Stats.Health));
			}
		}
	}
}
