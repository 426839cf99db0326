/*
 * Pairs one inventory change won from a gacha with that gacha's catalog item and its rewards
 * statistic.
 */
using Selrolor.Zombicide.Backend.Gachas;
using Selrolor.Zombicide.Backend.Inventories;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
	public struct UICharactersGachaRewardWithStatistic
	{
		public IBackendGachasCatalogItem Gacha;
		public BackendInventoryChange Reward;
		public BackendGachasCatalogItemRewardsStatistic Statistic;
	}
}
