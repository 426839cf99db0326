/*
 * Reports true when a character is installed and false when none is.
 */
namespace Selrolor.Zombicide.UI
{
    using Selrolor.Zombicide.Backend.Types;

    public sealed class UIWeaponHolderPropertyAvailability : UIAvailability<ICharacter>
    {
        protected override bool GetAvailability()
        {
            return !(Data == null);
        }
    }
}
