/*
 * Reports the ability as available whenever an ability level is installed.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Abilities
{
    public class UICharacterAbilityAvailable : UIAvailability<IAbilityLevel>
    {
        protected override bool GetAvailability()
        {
            return Data != null;
        }
    }
}
