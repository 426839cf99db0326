/*
 * Asks the held character level to update in the trade mode chosen in the inspector, and logs a
 * warning instead when no level is set.
 */
namespace Selrolor.Zombicide.UI.Characters.Levels
{
	using Selrolor.Zombicide.Backend.Types;
	using UnityEngine;

	public class UICharacterLevelUpdatableUpdateAction : UICharacterLevelUpdatable
	{
		public void Execute()
		{
			if (this.CharacterLevel == null)
			{
				Debug.LogWarning(Warning.GetMissingReferenceMsg("CharacterLevel"), this);

				return;
			}

			this.CharacterLevel.Update(this.mode);
		}

		[SerializeField] private TradeMode mode;
	}
}
