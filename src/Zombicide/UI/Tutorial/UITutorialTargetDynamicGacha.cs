/*
 * Tutorial target bound to gacha catalog items; it adds no members.
 */
using Selrolor.Zombicide.Backend.Gachas;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialTargetDynamicGacha : UITutorialTarget<IBackendGachasCatalogItem>
    {
    }
}
