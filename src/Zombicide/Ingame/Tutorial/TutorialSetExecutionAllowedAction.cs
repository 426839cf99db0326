/*
 * Tutorial action that writes the serialized flag, false by default, into the board controller's
 * ExecutionAllowed; nothing happens when no board controller instance exists.
 */
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	public class TutorialSetExecutionAllowedAction : BasicAction
	{
		[SerializeField]
		private bool _allow = false;

		public TutorialSetExecutionAllowedAction() { }

		protected override void Execution()
		{
			BoardGameController boardController = BoardGameController.Instance;
			if (null == boardController)
			{
				return;
			}
			boardController.ExecutionAllowed = _allow;
		}
	}

}
