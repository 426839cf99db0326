/*
 * Forwards an installed player to this container's children.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Players
{
	public sealed class UIPlayerInstaller : UIContainer<IPlayer>
	{
		protected override void OnInstall(IPlayer value)
		{
			InstallInChildren(this, value);
		}
	}
}
