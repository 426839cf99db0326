/*
 * Binds the generic requirements-satisfied check to weapon levels; everything else is inherited.
 */
namespace Selrolor.Zombicide.UI.Weapons
{
    using Selrolor.Zombicide.Backend.Types;

    public class UIWeaponLevelUpdateSatisfiesRequirementsAvailability : UI.DB.Trading.UIDbTradeSatisfiesRequirementsAvailability<IWeaponLevel>
    {

    }
}
