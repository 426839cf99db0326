/*
 * Binds the generic trade-cost display to weapon levels; everything else comes from the base
 * class.
 */
namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    using Selrolor.Zombicide.Backend.Types;

    public class UIWeaponLevelTradeCost : UI.DB.Trading.UIDbTradeCost<IWeaponLevel>
    {

    }
}
