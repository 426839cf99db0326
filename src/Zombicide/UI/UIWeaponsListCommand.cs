/*
 * Overridable hook run when an item in a weapons list is selected; the base method does nothing.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
	public class UIWeaponsListCommand : MonoBehaviour
	{
		public virtual void Execute(IUIWeaponsList list, IUIWeapon item)
		{
		}
	}
}
