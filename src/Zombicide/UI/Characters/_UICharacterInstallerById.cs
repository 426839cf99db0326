/*
 * Looks up a character in the backend data by the id of the character chosen in the inspector and
 * installs it and its parts into children.
 */
namespace Selrolor.Zombicide.UI.Characters
{
	using Zombicide.Backend;
	using Zombicide.Backend.Types;
	using Zombicide.Constants;
	using Zombicide.Tools;
	using UnityEngine;

	public sealed class _UICharacterInstallerById : UIInstallerById<IBackendBuilding>
	{
		protected override string GetId()
		{
			return ConstantsCharacters.GetCharacterId(this.character);
		}

		public override void Refresh()
		{
			// Nothing is installed until the database reports that it is initialized.
			if (!this.IsDbInitialized)

			{
				return;
			}

			ICharacter character;
			// An empty id takes the same path as an unknown one and logs the error.
			if (
				!string.IsNullOrEmpty(this.Id) 
				&& Singleton<BackendManager>.Instance.Data.Characters.TryGetValue(this.Id, out character))
			{
				// The dictionary may still hold a null value, which is why each part below is
				// null-guarded.
				this.InstallInChildren(character);
				this.InstallInChildren(character != null ? character.StaticInfo : null);
				this.InstallInChildren(character != null ? character.Level : null);
				this.InstallInChildren(character != null ? character.Hands : null);
				this.InstallInChildren(character != null ? character.Rank : null);
				this.InstallInChildren(character != null && character.StaticInfo != null ? character.StaticInfo.Rarity : null);
				this.InstallInChildren(character as IBackendCharacter);
				this.InstallInChildren(character as Zombicide.Ingame.IBoardCharacter);
			}
			else
			{
				Debug.LogError("[UI] Selected unsupported character", this);
			}
		}

		[SerializeField] private ConstantsCharacters.Character character;
	}
}
