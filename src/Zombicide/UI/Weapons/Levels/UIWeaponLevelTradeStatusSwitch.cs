/*
 * Binds the generic trade-status switch to weapon levels; everything else comes from the base
 * class.
 */
namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    using Selrolor.Zombicide.Backend.Types;

    public class UIWeaponLevelTradeStatusSwitch : UI.DB.Trading.UIDbTradeStatusSwitch<IWeaponLevel>
    {

    }
}
