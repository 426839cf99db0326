/*
 * Refresh takes the result of the current promised trade and packs its inventory changes. It drops
 * the decreasing entries and sorts the rest by character rarity. It then installs them with the
 * gacha and its reward statistic into the children. With no gacha or no result, it installs the
 * default record instead, so the children drop stale rewards.
 */
using System.Linq;
using Selrolor.Zombicide.UI.DB.Trading;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Backend.Gachas;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using Rarities = Selrolor.Zombicide.Constants.ConstantsRarities.Rarities;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
    public sealed class UICharactersGachaRewardsInstaller : UIInstaller<IBackendGachasCatalogItem>
	{
		public override void Refresh()
		{
			var result = UIDbTradePromisedAction.CurrentResult.Result;
			if (Data != null && result != null)
			{
				var rewardsStatistic = Data.GetRewardsStatistic();
				// Entries with no catalog item, no matching character or no rarity sort as common.
				// The sort is ascending by the rarity enum's order.
				var rewards = result.PackInventoryChange().RemoveDecInventoryChange()
					.OrderBy(inventoryChange =>
					{
						if (inventoryChange.CatalogItem == null)
						{
							return Rarities.common;
						}

						var character = Singleton<BackendManager>.Instance.Data.Characters.GetCharacterByCurrency(inventoryChange.CatalogItem.Id);
						if (character == null)
						{
							return Rarities.common;
						}

						var characterRarity = character.StaticInfo.Rarity;
						if (characterRarity == null)
						{
							return Rarities.common;
						}

						var characterRarityValue = character.StaticInfo.Rarity.Rarity;
						// Every rarity other than legendary and epic shares the common key.
						// Because OrderBy is stable, those entries keep their packed order.
						if (!(characterRarityValue == Rarities.legendary || characterRarityValue == Rarities.epic))
						{
							characterRarityValue = Rarities.common;
						}
						return characterRarityValue;
					}).ToList();
				UIContainer<UICharactersGachaRewardsWithStatistic>.InstallInChildren(this,
				new UICharactersGachaRewardsWithStatistic
				{
					Gacha = Data,
					Rewards = rewards,
					Statistic = rewardsStatistic
				});
			} else {
				UIContainer<UICharactersGachaRewardsWithStatistic>.InstallInChildren(this, default(UICharactersGachaRewardsWithStatistic));
			}
		}
	}
}
