using Selrolor.Jaldator.Backend.Types;

namespace Selrolor.Jaldator.UI.Characters.Abilities
{
    public class UICharacterAbilityAvailable : UIAvailability<IAbilityLevel>
    {
        protected override bool GetAvailability()
        {
            return Data != null;
        }
    }
}
