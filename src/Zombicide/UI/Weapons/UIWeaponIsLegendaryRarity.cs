/*
 * Reports true only when the installed static info has a rarity and that rarity is legendary;
 * missing info or a missing rarity reports false.
 */
namespace Selrolor.Zombicide.UI.Weapons
{
    using Selrolor.Zombicide.Backend.Types;
    using Selrolor.Zombicide.Constants;

    public class UIWeaponIsLegendaryRarity : UIAvailability<IWeaponStaticInfo>
    {
        protected override bool GetAvailability()
        {
            if (Data == null)
            {
                return false;
            }
            
            return Data.Rarity != null && Data.Rarity.Rarity == ConstantsRarities.Rarities.legendary;
        }
    }
}
