/*
 * True when the character's static info marks it as a play-real reward; false when there is no
 * data.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters
{
	public class UICharacterIsPlayRealReward : UIAvailability<IBackendCharacter>
	{
		protected override bool GetAvailability()
		{
			if (Data == null)
			{
				return false;
			}

			return Data.StaticInfo.IsPlayRealReward;
		}
	}
}
