/*
 * Is available whenever a character is set.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI
{
    public class UICharacterAvailability : UIAvailability<ICharacter>
    {
        protected override bool GetAvailability()
        {
            return Data != null;
        }
    }
}
