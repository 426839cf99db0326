/*
 * Picks the first or second character of an installed bundle, as chosen in the inspector, stores
 * it as Character and pushes it and its parts into child views.
 */
namespace Selrolor.Zombicide.UI.Characters
{
	using Selrolor.Zombicide.Backend.Catalogs;
	using Selrolor.Zombicide.Backend.Types;
	using UnityEngine;

	public class _UICharacterFromBundleInstaller : _UICharacter, IUIContainer<ICharactersBundle>
	{
		/// <summary>
		/// Install ignores null, so Dispose leaves the current character and children as they are.
		/// </summary>
		public void Dispose()
		{
			this.Install(null);
		}

		public void Install(ICharactersBundle bundle)
		{
			if (null == bundle)
			{
				return;
			}

			this.Character = this.GetCharacterFromBundle(bundle);

			this.Refresh();
		}

		private ICharacter GetCharacterFromBundle(ICharactersBundle bundle)
		{
			return this.placeInBundle == CharactersPlaceInBundle.First
				       ? bundle.FirstCharacter
				       : bundle.SecondCharacter;
		}
		/// <summary>
		/// Each part is passed as null when no character is set. The backend and board casts also
		/// give null when the character doesn't implement those interfaces, so children receive
		/// null then.
		/// </summary>
		public override void Refresh()
		{
			this.InstallInChildren(this.Character);
			this.InstallInChildren(this.Character != null ? this.Character.StaticInfo : null);
			this.InstallInChildren(this.Character != null ? this.Character.Level : null);
			this.InstallInChildren(this.Character != null ? this.Character.Hands : null);
			this.InstallInChildren(this.Character != null ? this.Character.Rank : null);
			this.InstallInChildren(this.Character != null && this.Character.StaticInfo != null ? this.Character.StaticInfo.Rarity : null);
			this.InstallInChildren(this.Character as IBackendCharacter);
			this.InstallInChildren(this.Character as Zombicide.Ingame.IBoardCharacter);
		}

		[SerializeField] private CharactersPlaceInBundle placeInBundle = CharactersPlaceInBundle.First;

		private enum CharactersPlaceInBundle
		{
			First,
			Second,
		}
	}
}
