/*
 * Tutorial action that goes through every zombie on the map and, depending on the serialized flag
 * (false by default), either keeps its noise tokens shown or hides the kept tokens.
 */
using Selrolor.Zombicide.Ingame.Zombies;
using UnityEngine;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	public class TutorialActivateNoiseIndicators : BasicAction
	{
		[SerializeField]
		private bool activate = false;

		public TutorialActivateNoiseIndicators() {}

		protected override void Execution()
		{
			foreach (BoardZombie zombie in BoardGameController.Instance.BoardInfoHolder.AllMapZombies)
			{
				if (activate)
				{
					zombie.ZombieInfoDisplay.KeepNoiseTokensShown();
				}
				else
				{
					zombie.ZombieInfoDisplay.HideKeptTokens();
				}
			}
		}
	}
}
