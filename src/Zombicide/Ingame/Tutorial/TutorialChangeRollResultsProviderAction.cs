/*
 * Tutorial action that swaps the board's roll result provider. Any serialized result other than
 * gameDefault installs a tutorial provider built from that result, while gameDefault restores a
 * plain RollResultProvider. Nothing happens without a board controller.
 */
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	public class TutorialChangeRollResultsProviderAction : BasicAction
	{
		[SerializeField]
		private TutorialRollResultProvider.Result rollResult;

		public TutorialChangeRollResultsProviderAction() { }

		protected override void Execution()
		{
			BoardGameController boardController = BoardGameController.Instance;
			if (null == boardController)
			{
				return;
			}
			if (rollResult != TutorialRollResultProvider.Result.gameDefault)
			{
				boardController.Settings.RollResultProvider = new TutorialRollResultProvider(rollResult);
			}
			else
			{
				boardController.Settings.RollResultProvider = new RollResultProvider();
			}
		}
	}

}
