/*
 * Closes the generic character cost view over IBackendCharacter and adds nothing.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB.Trading;

namespace Selrolor.Zombicide.UI.Purchases
{
    public class UICharacterPurchaseCost : UIDbCharacterPurchaseCost<IBackendCharacter>
    {
    }
}
