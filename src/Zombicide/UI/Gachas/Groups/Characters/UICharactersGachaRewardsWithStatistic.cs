/*
 * Holds a gacha catalog item, a list of its inventory changes and its rewards statistic;
 * UICharactersGachaRewardWithStatistic holds only one Reward.
 */
using Selrolor.Zombicide.Backend.Gachas;
using Selrolor.Zombicide.Backend.Inventories;
using System.Collections.Generic;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
	public struct UICharactersGachaRewardsWithStatistic
	{
		public IBackendGachasCatalogItem Gacha;
		public IList<BackendInventoryChange> Rewards;
		public BackendGachasCatalogItemRewardsStatistic Statistic;
	}
}
