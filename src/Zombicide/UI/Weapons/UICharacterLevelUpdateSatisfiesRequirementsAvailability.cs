/*
 * Character-level form of the trade requirements availability check, with no added behavior.
 */
namespace Selrolor.Zombicide.UI.Weapons
{
	using Backend.Types;
	using DB.Trading;

	public class UICharacterLevelUpdateSatisfiesRequirementsAvailability
		: UIDbTradeSatisfiesRequirementsAvailability<ICharacterLevel>
	{
	}
}
