/*
 * Stores a list item and installs its character and characters bundle into children, passing null
 * for both when the item is null.
 */
namespace Selrolor.Zombicide.UI.Characters
{
	using Selrolor.Zombicide.Backend.Types;

	public class _UICharacterListItemInstaller : _UICharacterListItem, IUIContainer<ICharacterListItem>
	{
		public void Dispose()
		{
			this.Install(null);
		}

		public void Install(ICharacterListItem value)
		{
			this.CharacterListItem = value;

			this.Refresh();
		}

		public void Refresh()
		{
			this.InstallInChildren(this.CharacterListItem?.Character);
			this.InstallInChildren(this.CharacterListItem?.CharactersBundle);
		}
	}
}
