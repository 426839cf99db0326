/*
 * Reports whether the next level update would change the character's fire power. It uses the same
 * pair of calculations as the fire power update text, so the two stay in step.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
	public class UICharacterLevelFirePowerUpdateAvailability: UIAvailability<ICharacter>
	{
		protected override bool IsRefreshableInInactiveState()
		{
			return false;
		}
		
		protected override bool GetAvailability()
		{
			if (Data == null)
			{
				return false;
			}

			var level = Data.Level as ICharacterLevelUpdatable;
			var levelUpdate = level != null ? level.NextUpdate : null;

			// A level that cannot be updated, or one with no next update, counts as unavailable.
			if (levelUpdate == null)
			{
				return false;
			}

			int firePowerUpdate = FirePowerHelper.CharacterWithSkillsFirePower(Data.Rank, levelUpdate, Data.Hands);
			int firePower = FirePowerHelper.CharacterWithSkillsFirePower(Data);

			return firePowerUpdate != firePower;
		}
	}
}
