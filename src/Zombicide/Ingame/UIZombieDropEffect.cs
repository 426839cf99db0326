/*
 * Shows an integer on a TextMesh; concatenating with an empty string turns the value into its
 * plain text form.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame
{
	public class UIZombieDropEffect : MonoBehaviour
	{
		[SerializeField] private TextMesh _text;

		public void SetValue(int value)
		{
			_text.text = string.Empty + value;
		}
	}
}
