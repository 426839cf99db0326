/*
 * Availability is true exactly when the ability data is flagged as ready to upgrade.
 */
namespace Selrolor.Zombicide.UI.Characters.Abilities
{
	public class UICharacterAbilityToUpgradeAvailability : UIAvailability<UICharacterAbilityData>
	{
		protected override bool GetAvailability()
		{
			return Data.isToUpgrade;
		}
	}
}
