/*
 * Reports whether the next level update changes the two-hands flag in either direction.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
	public class UICharacterLevelTwoHandsUpdateAvailability : UIAvailability<ICharacterLevel>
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

			ICharacterLevelUpdate update = null;

			if (Data is ICharacterLevelUpdatable)
			{
				update = (Data as ICharacterLevelUpdatable).NextUpdate;
			}

			// False when there is no next update, including for levels that cannot be updated.
			return update != null && Data.Stats.TwoHands != update.Stats.TwoHands;
		}
	}
}
