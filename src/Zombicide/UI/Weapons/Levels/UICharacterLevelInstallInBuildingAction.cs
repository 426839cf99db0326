/*
 * Copies a character, together with its static info, level, hands and rank, into every matching
 * view under the camp's training ground.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
	public class UICharacterLevelInstallInBuildingAction : UIAction<ICharacter>
	{
		protected override void Execution()
		{
			var destination = UICampManager.Instance.TrainingGround;

			// Each container type is installed separately, so views bound to any one of these
			// parts pick up the character.
			UIContainer<ICharacter>.InstallInChildren(destination, Data);
			UIContainer<ICharacterStaticInfo>.InstallInChildren(destination, Data.StaticInfo);
			UIContainer<ICharacterLevel>.InstallInChildren(destination, Data.Level);
			UIContainer<ICharacterHands>.InstallInChildren(destination, Data.Hands);
			UIContainer<ICharacterRank>.InstallInChildren(destination, Data.Rank);
		}
	}
}
