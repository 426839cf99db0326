/*
 * Specializes a story mission for scavenge runs by overriding the mission-pass transaction hooks
 * of its base class. Beginning a pass makes no achievement update, and ending a begun pass asks
 * the scavenge service to skip the mission. Achievement rewards read from the mission's properties
 * are adjusted before use: "cc_" and "mn_" quantities are scaled by a difficulty multiplier from
 * the main-building relation settings, and "gk_" rewards are renamed to configured gacha ids,
 * which are collected in gachasIds. A separate preview applies the scaling at the hardest
 * available difficulty and returns the matching currencies.
 */
using System;
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.MainBuildingRelations;
using Selrolor.Zombicide.Backend.Scavenge;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Missions
{
	public class BackendMissionScavenge : BackendMissionStory, IBackendMissionScavenge
	{
		/// <summary>
		/// Second segment of a "gk_" label, as in "gk_bronze", that selects the configured bronze
		/// gacha id.
		/// </summary>
		private const string LABEL_FOR_BRONZE_GACHA = "bronze";

		private const string LABEL_FOR_SILVER_GACHA = "silver";

		private const string LABEL_FOR_GOLD_GACHA = "gold";

		public BackendMissionScavenge(BaseResource source, IBackendMissionsCatalog parent, Selrolor.Zombicide.Backend.Inventories.IBackendInventory inventory, BackendData backendData) : base(source, parent, inventory, backendData)
		{
		}


		protected override IPromise BeginMissionPassTransactionUpdateAchievement(BeginMissionPassTransactionState transactionState)
		{
			return Promise.Resolved();
		}


		protected override IPromise EndMissionPassTransactionSpecializedAction(BeginMissionPassTransactionState transactionState, IBackendMissionPassSettings settings)
		{			
			// Only a pass whose transaction was actually begun is reported to the scavenge
			// service; otherwise the promise resolves at once.
			if (transactionState.isTransactionBegun)
			{
				IBackendScavenge scavenge = backendData != null ? backendData.Scavenge : null;
				if (scavenge == null)
				{
					// A missing service rejects the promise instead of throwing, so the failure
					// travels down the caller's promise chain.
					return Promise.Rejected(new InvalidOperationException("Scavenge service is not defined"));
				}
				return scavenge.SkipMission();
			}
			return Promise.Resolved();			
		}
		
		
		protected override IList<AddedValue> CreateMissionPassTransactionGetAchievementRewards()
		{
			IList<IDictionary<string, object>> rewardAchievementList = BackendHelpers.GetDictionariesListSafely(Properties, PROPERTY_KEY_FOR_ACHIEVEMENT_REWARD);
			IBackendScavenge scavenge = Singleton<BackendManager>.Instance != null ? Singleton<BackendManager>.Instance.Data.Scavenge : null;
			IBackendMainBuildingRelationSettings mainBuildingRelationSettings = Singleton<BackendManager>.Instance != null ? Singleton<BackendManager>.Instance.Data.MainBuildingRelationSettings : null;
			// Rebuilt on each call, so ids from an earlier reward list do not linger.
			gachasIds.Clear();
			
			if (rewardAchievementList != null)
			{
				try
				{
					List<AddedValue> rewards = AddedValue.FromListOfDictionaries(rewardAchievementList);
					// Without scavenge state or settings the rewards come back parsed but unscaled
					// and unrenamed.
					if (scavenge == null || mainBuildingRelationSettings == null)
					{
						return rewards;
					}
					foreach (AddedValue reward in rewards)
					{
						// The label's text up to its first underscore plus "_", so "cc_x" gives
						// "cc_".
						string labelPrefix = string.Format("{0}_", BackendHelpers.GetFirstPartOfString(reward.ItemLabel, "_"));
						if (labelPrefix == "cc_" || labelPrefix == "mn_")
						{
							Selrolor.Zombicide.Constants.ConstantsDifficulties.Difficulty missionDifficulty = scavenge != null ? scavenge.Difficulty : ConstantsDifficulties.Difficulty.undefined;
							// Stays 1 for any difficulty other than normal, hard and nightmare,
							// such as undefined.
							decimal multiplier = 1;
							switch (missionDifficulty)
							{
								case ConstantsDifficulties.Difficulty.normal:
									multiplier = mainBuildingRelationSettings.ScavengeNormalRewardMultiplier;
									break;
								case ConstantsDifficulties.Difficulty.hard:
									multiplier = mainBuildingRelationSettings.ScavengeHardRewardMultiplier;
									break;
								case ConstantsDifficulties.Difficulty.nightmare:
									multiplier = mainBuildingRelationSettings.ScavengeNightmareRewardMultiplier;
									break;
							}
							// Scaled in float and rounded to the nearest integer; a quantity of 10
							// with multiplier 1.5 becomes 15.
							reward.Quantity = (uint)Mathf.RoundToInt((float)reward.Quantity * (float)multiplier);
						}
						else if (labelPrefix == "gk_")
						{
							// Other second segments leave the "gk_" label unchanged and add
							// nothing to gachasIds.
							switch (BackendHelpers.GetSecondPartOfString(reward.ItemLabel, "_"))
							{
								case LABEL_FOR_BRONZE_GACHA:
									reward.ItemLabel = mainBuildingRelationSettings.ScavengeBronzeGachaId;
									gachasIds.Add(reward.ItemLabel);
									break;
									
								case LABEL_FOR_SILVER_GACHA:
									reward.ItemLabel = mainBuildingRelationSettings.ScavengeSilverGachaId;
									gachasIds.Add(reward.ItemLabel);
									break;
									
								case LABEL_FOR_GOLD_GACHA:
									reward.ItemLabel = mainBuildingRelationSettings.ScavengeGoldGachaId;
									gachasIds.Add(reward.ItemLabel);
									break;
							}
							
						}
					}
					return rewards;
				}				
				catch (Exception)
				{
				}
			}

			// Reached when the properties hold no reward list or parsing or adjusting threw, so
			// callers get null rather than an empty list.
			return null;
		}


		protected override Inventories.Achievements.BackendInventoryAchievementState GetAchivementState()
		{
			// A new default-constructed state on every call, not one read from the inventory.
			return new Inventories.Achievements.BackendInventoryAchievementState();
		}


		/// <summary>
		/// Returns an empty list when backendData, inventory, the reward list, scavenge state or
		/// settings are missing.
		/// </summary>
		public virtual IList<BackendItemCount<ICurrency>> GetMissionPassBestImmediateRewards()
		{
			List<BackendItemCount<ICurrency>> result = new List<BackendItemCount<ICurrency>>();
			if (backendData == null)
			{
				return result;
			}
			if (inventory == null)
			{
				return result;
			}
			IList<IDictionary<string, object>> achievementRewards = BackendHelpers.GetDictionariesListSafely(Properties, PROPERTY_KEY_FOR_ACHIEVEMENT_REWARD);
			IBackendScavenge scavenge = Singleton<BackendManager>.Instance != null ? Singleton<BackendManager>.Instance.Data.Scavenge : null;
			IBackendMainBuildingRelationSettings mainBuildingRelationSettings = Singleton<BackendManager>.Instance != null ? Singleton<BackendManager>.Instance.Data.MainBuildingRelationSettings : null;
			if (achievementRewards == null || scavenge == null || mainBuildingRelationSettings == null)
			{
				return result;
			}
			List<AddedValue> rewards = AddedValue.FromListOfDictionaries(achievementRewards);			
			if (scavenge == null || mainBuildingRelationSettings == null)
			{
				return result;
			}
			foreach (AddedValue reward in rewards)
			{
				string labelPrefix = string.Format("{0}_", BackendHelpers.GetFirstPartOfString(reward.ItemLabel, "_"));
				if (labelPrefix == "cc_" || labelPrefix == "mn_")
				{
					decimal multiplier = 1;
					// Checked from hardest to easiest so the first available difficulty wins; with
					// none available the multiplier stays 1.
					if (scavenge.IsDifficultyAvaliable(ConstantsDifficulties.Difficulty.nightmare))
					{
						multiplier = mainBuildingRelationSettings.ScavengeNightmareRewardMultiplier;
					}	
					else if (scavenge.IsDifficultyAvaliable(ConstantsDifficulties.Difficulty.hard))
					{
						multiplier = mainBuildingRelationSettings.ScavengeHardRewardMultiplier;
					}	
					else if (scavenge.IsDifficultyAvaliable(ConstantsDifficulties.Difficulty.normal))
					{
						multiplier = mainBuildingRelationSettings.ScavengeNormalRewardMultiplier;
					}	
					reward.Quantity = (uint)Mathf.RoundToInt((float)reward.Quantity * (float)multiplier);
				}
				ICurrency currency = null;
				// Rewards whose label is not a key of backendData.Currencies are left out; the
				// unsigned quantity is cast to int for the count.
				if (backendData.Currencies.TryGetValue(reward.ItemLabel, out currency))
				{
					result.Add(new BackendItemCount<ICurrency>() {Item = currency, Count = (int)reward.Quantity});
				}
			}
			
			return result; 
		}
	}
}
