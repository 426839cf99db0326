/*
 * After running the base action, blocks or unblocks each reward of the bound rewardable in the
 * player's inventory, depending on the inspector flag. Each reward is identified by its item's id,
 * and its count is passed as an unsigned amount.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide
{
	public class UIRewardBlockInInventoryAction : UI.UIAction<IRewardable>
	{
        [SerializeField] private bool _block;

		#region Overrides of UIAction

		public override void Execute()
		{
            base.Execute();

		    if(Data == null)
		    {
		        return;
		    }

            var backendManager = Singleton<BackendManager>.Instance;
		    var inventory = backendManager != null ? backendManager.Data.Inventory : null;

		    // Without a backend manager or an inventory, nothing is blocked or unblocked.
		    if(inventory == null)
		    {
		        return;
		    }

		    IList<BackendItemCount<ICurrency>> rewards = Data.GetRewards();

		    foreach(var reward in rewards)
		    {
                if(_block)
                {
                    // The item is cast to IId to read its id, so every reward item is expected to
                    // carry one.
                    inventory.Blocking.BlockInInventory(((IId)reward.Item).Id, (uint)reward.Count, null);	    
                }
		        else
                {
                    inventory.Blocking.UnblockInInventory(((IId)reward.Item).Id, (uint)reward.Count, null);
                }
		    }
		}

		#endregion
	}
}
