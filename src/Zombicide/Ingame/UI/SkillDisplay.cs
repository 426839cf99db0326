/*
 * Shows a skill's name and toggles two object groups: activeObjects are visible when unlocked and
 * lockedObjects when locked, so only one group appears at a time.
 */
using Selrolor.Zombicide.Ingame.Characters.Skills;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class SkillDisplay : MonoBehaviour
	{

		[SerializeField]
		GameObject[] activeObjects;

		[SerializeField]
		GameObject[] lockedObjects;

		[SerializeField]
		Text nameText;
			
		public void UpdateSkillDisplay(bool lockecd, string name)
		{
			nameText.text = name;
			for (int i = 0; i < activeObjects.Length; i++) {
				activeObjects [i].SetActive (!lockecd);
			}
			for (int i = 0; i < lockedObjects.Length; i++) {
				lockedObjects [i].SetActive (lockecd);
			}
		}
	}
}
