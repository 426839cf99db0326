/*
 * Installer typed for a single gacha catalog item, with no added behaviour.
 */
using Selrolor.Zombicide.Backend.Gachas;

namespace Selrolor.Zombicide.UI.Gachas
{
	public sealed class UIGachaInstaller : UIInstaller<IBackendGachasCatalogItem>
	{
	}
}
