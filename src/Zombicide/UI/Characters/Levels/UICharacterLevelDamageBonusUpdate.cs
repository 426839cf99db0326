/*
 * Shows the change in damage bonus from the next level update and hides the parent row when there
 * is no change or no update.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
	public class UICharacterLevelDamageBonusUpdate : UITextView<ICharacterLevel>
	{
		protected override bool IsRefreshableInInactiveState()
		{
			return false;
		}

		public override void Refresh()
		{
			if (Data == null)
			{
				return;
			}

			if (UIText != null)
			{
				// Stays null for levels that cannot be updated, which hides the row.
				ICharacterLevelUpdate update = null;

				if (Data is ICharacterLevelUpdatable)
				{
					update = (Data as ICharacterLevelUpdatable).NextUpdate;
				}

				if (update != null)
				{
					// Example: bonus 2 now and 5 after the update shows 3; a decrease would show
					// as a negative number.
					if (Data.Stats.DamageBonus != update.Stats.DamageBonus)
					{
						transform.parent.gameObject.SetActive(true);
						UIText.Format(update.Stats.DamageBonus - Data.Stats.DamageBonus);
					}
					else
					{
						transform.parent.gameObject.SetActive(false);
					}
				}
				else
				{
					transform.parent.gameObject.SetActive(false);
				}
			}
		}
	}
}
