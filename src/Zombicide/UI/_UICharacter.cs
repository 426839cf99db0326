/*
 * Base component holding a character, whose Refresh does nothing until a subclass overrides it.
 */
namespace Selrolor.Zombicide.UI
{
	using Selrolor.Zombicide.Backend.Types;
	using UnityEngine;

	public class _UICharacter : MonoBehaviour, _IUICharacter
	{
		public ICharacter Character
		{
			get;
			set;
		}

		public virtual void Refresh()
		{
		}
	}
}
