/*
 * Turns on one star object per ability index step and turns off the rest.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Characters.Abilities
{
	public class UICharacterAbilityStarsView : UIView<UICharacterAbilityData>
	{
		[SerializeField]
		private GameObject[] images;

		public override void Refresh()
		{
			// Example: index 0 shows only the first star and index 2 shows the first three; null
			// slots are skipped.
			int targetIndex = Data.index + 1;

			for (int index = 0; index < images.Length; index++)
			{
				if (images[index] != null)
				{
					images[index].SetActive(index < targetIndex);
				}
			}
		}
	}
}
