/*
 * Reports a character level as updatable only when it has a next update and the installed backend
 * character is in the inventory.
 */
namespace Selrolor.Zombicide.UI.Characters.Levels
{
	using Backend.Types;

	public class UICharacterLevelUpdateAvailability
		: UIAvailability<ICharacterLevel>
			, IUIContainer<IBackendCharacter>
	{
		/// <summary>
		/// Stores the character that GetAvailability checks. Until this is called, the result is
		/// false.
		/// </summary>
		public void Install(IBackendCharacter value)
		{
			this._backendCharacter = value;
		}

		protected override bool GetAvailability()
		{
			if (this.Data == null)
			{
				return false;
			}

			var levelUpdatable = this.Data as ICharacterLevelUpdatable;

			var nextUpdate = levelUpdatable != null
				                 ? levelUpdatable.NextUpdate
				                 : null;

			return null != nextUpdate && this._backendCharacter != null && this._backendCharacter.IsInInventory;
		}

		private IBackendCharacter _backendCharacter;
	}
}
