/*
 * Two board actions that change the board's time scale through the BoardGameController singleton:
 * one restores the default time scale and the other stops it.
 */
using UnityEngine;
using DG.Tweening;
using Selrolor.Zombicide.Types;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.Ingame
{
	public class SetDefaultBoardTimeAction : BasicAction
	{
		public SetDefaultBoardTimeAction()
		{
		}
		public override void Execute()
		{
			var boardController = BoardGameController.Instance;
			var boardTimeManager = boardController != null ? boardController.TimeManager : null;

			// When there is no board controller or no time manager, the action returns before
			// base.Execute, so whatever BasicAction does on completion is skipped in that case.
			if (boardTimeManager == null)
			{
				return;
			}

			boardTimeManager.SetDefaultTimeScale();
			base.Execute();
		}
	}

	public class StopBoardTimeAction : BasicAction
	{
		public StopBoardTimeAction()
		{
		}
		public override void Execute()
		{
			var boardController = BoardGameController.Instance;
			var boardTimeManager = boardController != null ? boardController.TimeManager : null;

			if (boardTimeManager == null)
			{
				return;
			}

			boardTimeManager.StopTimeScale();
			base.Execute();
		}
	}
}
