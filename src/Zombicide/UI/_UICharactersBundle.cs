/*
 * Base component holding a characters bundle, with an empty Refresh for subclasses to override.
 */
namespace Selrolor.Zombicide.UI
{
	using Selrolor.Zombicide.Backend.Types;
	using UnityEngine;

	public class _UICharactersBundle : MonoBehaviour, _IUICharactersBundle
	{
		public ICharactersBundle CharactersBundle
		{
			get;
			set;
		}

		public virtual void Refresh()
		{
		}
	}
}
