/*
 * Stores the given character, null included, then installs it and its static info, level, hands,
 * rank, rarity, backend and board forms into child components.
 */
namespace Selrolor.Zombicide.UI.Characters
{
	using Zombicide.Backend.Types;
	using Zombicide.Ingame;

	public class _UICharacterInstaller : _UICharacter, IUIContainer<ICharacter>
	{
		public void Dispose()
		{
			// Because null is stored, Dispose clears every child by installing nulls.
			this.Install(null);
		}

		public void Install(ICharacter value)
		{
			this.Character = value;

			this.Refresh();
		}

		public override void Refresh()
		{
			this.InstallInChildren(this.Character);
			this.InstallInChildren(this.Character != null ? this.Character.StaticInfo : null);
			this.InstallInChildren(this.Character != null ? this.Character.Level : null);
			this.InstallInChildren(this.Character != null ? this.Character.Hands : null);
			this.InstallInChildren(this.Character != null ? this.Character.Rank : null);
			this.InstallInChildren(this.Character != null && this.Character.StaticInfo != null ? this.Character.StaticInfo.Rarity : null);
			this.InstallInChildren(this.Character as IBackendCharacter);
			this.InstallInChildren(this.Character as IBoardCharacter);
		}
	}
}
