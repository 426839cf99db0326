/*
 * Holds one character class's inspector-set display name and icon. Its numeric id is the integer
 * value of its class type enum.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Selrolor.Zombicide {

	public class CharacterClass : MonoBehaviour
	{
		[SerializeField]
		private CharacterClassType _classType;

		[SerializeField]
		private string _className = null;

		[SerializeField]
		private Sprite _classIcon = null;

		public string GetName()
		{
			return _className;
		}

		public Sprite GetIcon()
		{
			return _classIcon;
		}

		public int GetId()
		{
			return (int)_classType;
		}

	}
}
