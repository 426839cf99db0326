/*
 * Passes its character level down to every level view beneath it each time it refreshes.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
	public sealed class UICharacterLevelInstallerByRef : UICharacterLevel
	{
		public override void Refresh()
		{
			base.Refresh();
			
			// The search also finds this component; the setter ignores an unchanged value, so
			// assigning to itself does not recurse.
			InstallInChildren(this, CharacterLevel);
		}
		
		public static void InstallInChildren(GameObject target, ICharacterLevel characterLevel)
		{
			// Passing true includes inactive children, so hidden views receive the level too.
			IUICharacterLevel[] descendants = target.GetComponentsInChildren<IUICharacterLevel>(true);

			for (int index = descendants.Length - 1; index >= 0; index--)
			{
				descendants[index].CharacterLevel = characterLevel;
			}
		}

		public static void InstallInChildren(Component target, ICharacterLevel characterLevel)
		{
			InstallInChildren(target.gameObject, characterLevel);
		}
	}
}
