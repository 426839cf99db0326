/*
 * After the base refresh, shows a zombie picture drawn by the reward item's controller, which
 * avoids repeats until its pool is used up.
 */
using Selrolor.Zombicide.Backend.Missions;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionRewardRandomZombieImage : UIImageView<UIMissionRewardZombiesItem>
	{
		public override void Refresh()
		{
			base.Refresh();

			if (null == Data.ZombieController)
			{
				return;
			}

			UIImage.sprite = Data.ZombieController.GetRandomZombieImage();
		}
	}
}
