/*
 * Action on a zombie reward card that asks the card's controller to replace the card in its slot.
 * ExecuteRequestNewZombie exposes Execute as a public parameterless method, for example for
 * hooking up UI events.
 */
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.Missions;
using UnityEngine;
using RSG;

namespace Selrolor.Zombicide
{
	public class UIMissionRewardRequestNewZombieAction : UI.UIAction<UIMissionRewardZombiesItem>
	{

		protected override void Execution()
		{
			if (null == Data.ZombieController)
			{
				return;
			}

			Data.ZombieController.RequestNewZombieCard(Data.ZombieIndex);

		}

		public void ExecuteRequestNewZombie()
		{
			Execute();
		}

	}
}
