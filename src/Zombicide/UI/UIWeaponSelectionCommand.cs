/*
 * Overridable hook for acting on a weapon chosen for a character's hand; the base method does
 * nothing.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
	public class UIWeaponSelectionCommand : MonoBehaviour
	{
		public virtual void Execute(IUIWeapon item, ICharacter character, Hand hand)
		{
		}
	}
}
