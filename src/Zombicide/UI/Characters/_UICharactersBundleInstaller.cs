/*
 * Stores the given characters bundle, null included, and installs it into child components.
 * Dispose installs null to clear them.
 */
namespace Selrolor.Zombicide.UI.Characters
{
	using Selrolor.Zombicide.Backend.Types;

	public class _UICharactersBundleInstaller : _UICharactersBundle, IUIContainer<ICharactersBundle>
	{
		public void Dispose()
		{
			this.Install(null);
		}

		public void Install(ICharactersBundle value)
		{
			this.CharactersBundle = value;

			this.Refresh();
		}

		public void Refresh()
		{
			this.InstallInChildren(this.CharactersBundle);
		}
	}
}
