/*
 * Shows the change in a character's fire power from its next level update and hides the parent row
 * when there is none.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
	public class UICharacterLevelFirePowerUpdate : UITextView<ICharacter>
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
				var level = Data.Level as ICharacterLevelUpdatable;
				var levelUpdate = level != null ? level.NextUpdate : null;

				if (levelUpdate != null)
				{
					// The projection keeps the current rank and hands and swaps in only the next
					// level update, so the level alone explains the difference.
					int firePowerUpdate = FirePowerHelper.CharacterWithSkillsFirePower(Data.Rank, levelUpdate, Data.Hands);
					int firePower = FirePowerHelper.CharacterWithSkillsFirePower(Data);

					// Example: 40 now and 46 after the update shows 6; equal values hide the row.
					if (firePowerUpdate != firePower)
					{
						transform.parent.gameObject.SetActive(true);
						UIText.Format(firePowerUpdate - firePower);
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
