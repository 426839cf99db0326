/*
 * Base component holding a character list item, with an empty Refresh for subclasses to override.
 */
namespace Selrolor.Zombicide.UI
{
	using Selrolor.Zombicide.Backend.Types;
	using UnityEngine;

	public class _UICharacterListItem : MonoBehaviour, _IUICharacterListItem
	{
		public ICharacterListItem CharacterListItem
		{
			get;
			set;
		}

		public virtual void Refresh()
		{
		}
	}
}
