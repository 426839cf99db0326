/*
 * Holds a weapon reference for UI code; Refresh does nothing here, but subclasses can override it.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
	public class _UIWeapon : MonoBehaviour
	{
		public IWeapon Weapon { get; set; }

		public virtual void Refresh()
		{
		}
	}
}
