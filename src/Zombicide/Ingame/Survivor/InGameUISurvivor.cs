/*
 * Lets a clickable survivor on the board select its character; clicks go through the collider that
 * SetInteractive switches on or off.
 */
using Selrolor.Zombicide.Ingame;
using UDebug = UnityEngine.Debug;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Survivor
{
	public class InGameUISurvivor : MonoBehaviour
	{
		[SerializeField]
		BoardCharacter myCharacter;
		[SerializeField]
		Collider2D myCollider;

		bool interactive = true;

		public void SetInteractive(bool interactive)
		{
			myCollider.enabled = interactive;
		}

		public void Clicked()
		{
			BoardGameController.Instance.BoardPlayerTurn.NewCharacterSelected(myCharacter);
		}
	}
}
