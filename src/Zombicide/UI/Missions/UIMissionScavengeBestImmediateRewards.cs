/*
 * Fills a fixed set of reward slots with a scavenge mission's best immediate rewards, one per slot
 * in order, and hides slots left without a reward. Other mission kinds get an empty reward list,
 * so every slot hides. On install it passes the backend scavenge data to AddSender, and on
 * uninstall it removes all senders. It also refreshes on enable.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Scavenge;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using Selrolor.Zombicide.Backend.Missions;
using System.Collections.Generic;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionScavengeBestImmediateRewards : UIView<IBackendMission>
	{
		[SerializeField]
        private Transform[] uiImmediateRewards;

		public override void Refresh()
		{
			base.Refresh();

			// The type test is false for a null Data too, so a missing or non-scavenge mission
			// yields the empty enumerator.
			IEnumerator<BackendItemCount<ICurrency>> rewards = Data is IBackendMissionScavenge ? (Data as IBackendMissionScavenge).GetMissionPassBestImmediateRewards().GetEnumerator() : new List<BackendItemCount<ICurrency>>().GetEnumerator();
            foreach (Transform uiReward in uiImmediateRewards)
            {
				if (uiReward == null)
					continue;
                // Once rewards run out, the slot gets a default value whose Item is null; for
                // example, two rewards and four slots leave the last two hidden.
                BackendItemCount<ICurrency> reward = rewards.MoveNext() ? rewards.Current : default(BackendItemCount<ICurrency>);
                UIContainer<ICurrency>.InstallInChildren(uiReward, reward.Item);
                UIContainer<BackendItemCount<ICurrency>>.InstallInChildren(uiReward, reward);
                // A slot is shown only when it received a real reward item.
                uiReward.gameObject.SetActive(reward.Item != null);
            }
		}

		protected override bool IsRefreshableOnEnable()
		{
			return true;
		}

		protected override void OnInstall(IBackendMission value)
		{
			base.OnInstall(value);

			BackendManager backendManager = BackendManager.Instance;
			// Without a backend manager, null is passed to AddSender.
			IBackendScavenge backendScavenge = backendManager != null ? backendManager.Data.Scavenge : null;
			AddSender(backendScavenge);
		}

		protected override void OnUninstall(IBackendMission value)
		{
			base.OnUninstall(value);
			RemoveAllSenders();
		}
	}
}
