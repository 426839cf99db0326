/*
 * Availability is true exactly when the ability data is marked as locked.
 */
namespace Selrolor.Zombicide.UI.Characters.Abilities
{
	public class UICharacterAbilityLockedAvailability : UIAvailability<UICharacterAbilityData>
	{
		protected override bool GetAvailability()
		{
			return Data.isLocked;
		}
	}
}
