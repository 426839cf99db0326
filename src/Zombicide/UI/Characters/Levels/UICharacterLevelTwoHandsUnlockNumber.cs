/*
 * Shows the number of the first update in the level's full update list that grants two hands.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
	public class UICharacterLevelTwoHandsUnlockNumber : UITextView<ICharacterLevel>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				if (Data == null)
				{
					return;
				}

				var levelUpdatable = Data as ICharacterLevelUpdatable;
				var updates = levelUpdatable != null ? levelUpdatable.AllUpdates : null;

				if (updates != null)
				{
					// Stops at the first match; if no update grants two hands, or the level cannot
					// be updated, the text is left unchanged.
					foreach (var update in updates)
					{
						if (update.Stats.TwoHands)
						{
							UIText.Format(update.Number);
							break;
						}
					}
				}
			}
		}
	}
}
