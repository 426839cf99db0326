/*
 * Closes the generic bundle cost view over ICharactersBundle and adds nothing.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB.Trading;

namespace Selrolor.Zombicide.UI.Purchases
{
    public class UIBundlePurchaseCost : UIDbBundlePurchaseCost<ICharactersBundle>
    {
    }
}
