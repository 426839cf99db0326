/*
 * Shows the character level's crates capacity; with no data the text keeps its last value.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
	public class UICharacterLevelCratesCapacity : UITextView<ICharacterLevel>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				if (Data == null)
				{
					return;
				}

				UIText.Format(Data.Stats.CratesCapacity);
			}
		}
	}
}
