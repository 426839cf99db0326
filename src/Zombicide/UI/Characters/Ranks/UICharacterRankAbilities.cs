/*
 * Fills each ability icon with the rank's ability level at the same index, or null past the end,
 * plus ability data whose unlock level depends on rarity and index.
 */
namespace Selrolor.Zombicide.UI.Characters.Ranks
{
	using Selrolor.Zombicide.Backend.Types;
	using Selrolor.Zombicide.Constants;
	using Selrolor.Zombicide.UI.Constants;
	using UnityEngine;

	public class UICharacterRankAbilities :
		UIView<ICharacterRank>,
		IUIContainer<ICharacterStaticInfo>
	{
		public void Install(ICharacterStaticInfo value)
		{
			this._staticInfo = value;
		}

		public override void Refresh()
		{
			if (this.Data == null)
			{
				return;
			}

			var abilityLevels = this.Data.AbilitiesLevels;

			for (int i = 0; i < this._icons.Length; i++)
			{
				// The single data object is overwritten on each pass, and every icon is given that
				// same instance. Install must set the static info first.
				this._abilityData.unlockLevel = UIAbilityConstants.GetUnlockLevelNumber(this._staticInfo.Rarity, i);

				this._icons[i].InstallInChildren(abilityLevels.Count > i ? abilityLevels[i] : null);
				this._icons[i].InstallInChildren(this._abilityData);
			}
		}

		[SerializeField]
		private GameObject[] _icons;
		private ICharacterStaticInfo _staticInfo;
		private Selrolor.Zombicide.UI.Characters.Abilities.UICharacterAbilityData _abilityData;
	}
}
