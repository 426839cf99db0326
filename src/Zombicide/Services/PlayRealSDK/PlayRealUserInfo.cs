/*
 * Keeps the signed-in partner user's login name and id in ES2 storage under the "PlayReal" key and
 * publishes changes through PropertyChanged. It also ties that user to one backend achievement
 * that grants the connect rewards. On construction it reloads the stored values and calls Reset
 * when credentials built from the stored id don't match the stored email credentials. Save and
 * Reset write or clear storage and then raise PropertyChanged with an empty name, which marks
 * every property as changed. The layout, reward status and reward list read the backend singleton
 * on each call, and give null, Undefined or an empty list while it is not initialized.
 */
using Selrolor.Playlive.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Authentication;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.UI;
using Selrolor.Zombicide.Services.PlayliveSDK;
using Selrolor.Zombicide.Tools;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Services.PlayRealSDK
{
	public class PlayRealUserInfo : INotifyPropertyChanged, IRewardable
	{
		private const string FOO_PASSWORD = "password";
		private const string PLAYREAL_ACHIVEMENT_ID = "ac_system_playreal_1";

		private const string UI_LAYOUT_BEFORE_LOGIN_ID = "up_playreal_before";
		private const string UI_LAYOUT_AFTER_LOGIN_ID = "up_playreal_after";

		private BackendManager backend;

		public PlayRealUserInfo()
		{
			try
			{
				if (ES2.Exists("PlayReal"))
				{
					login_name = ES2.Load<string>("PlayReal?tag=login_name");
					user_id = ES2.Load<int>("PlayReal?tag=user_id");

					EmailPasswordLoginData playRealCredentials, storedCredentials;
					// Builds the email from the stored id together with the fixed password
					// constant. An id of zero or less yields no credentials and so counts as a
					// mismatch.
					var playRealSource = new PlaylivePlayRealEmailPasswordCredentialSource(user_id, FOO_PASSWORD);
					playRealSource.Load(out playRealCredentials);
					var storedSource = new PlayerPrefsEmailPasswordCredentialSource(null);
					storedSource.Load(out storedCredentials);

					// If either side is null, or the emails differ, the stored user is dropped.
					// Without stored email credentials, the saved partner user never survives a
					// restart.
					var mismatch = playRealCredentials == null
						|| storedCredentials == null
						|| !string.Equals(playRealCredentials.EmailAddress, storedCredentials.EmailAddress);
					if (mismatch)
						Reset();
				}
			}
			catch (Exception e)
			{
				Debug.LogError(string.Format("[PlayReal] Loading user info failed with Error = {0}", e));
			}
		}

		#region Properties
		protected BackendData BackendData
		{
			get
			{
				var backend = Singleton<BackendManager>.Instance;
				// Null until the manager exists and reports IsInitialized, so every member below
				// checks for null before use.
				return backend && backend.IsInitialized ? backend.Data : null;
			}
		}

		/// <summary>
		///     Имя пользователя
		/// </summary>
		public string login_name
		{
			get;
			private set;
		}

		/// <summary>
		///     ID пользователя
		/// </summary>
		public int user_id
		{
			get;
			private set;
		}

		/// <summary>
		///     В объекте нет данных, указывающих на то, что это информация о зарегистрированном пользователе.
		/// </summary>
		public bool IsEmpty
		{
			get { return user_id <= 0; }
		}

		/// <summary>
		/// Макет окна сообщения в зависимости от статуса пользователя.
		/// </summary>
		public IBackendUILayoutPromopack UILayout
		{
			get
			{
				var uiLayoutPromopacks = BackendData != null
					? BackendData.UILayoutPromopacks
					: null;
				if (uiLayoutPromopacks == null)
					return null;

				IBackendUILayoutPromopack result;
				// With no positive id, the before-login layout is looked up. Either way the result
				// stays null when that id is absent from the dictionary.
				if (IsEmpty)
					uiLayoutPromopacks.TryGetValue(UI_LAYOUT_BEFORE_LOGIN_ID, out result);
				else
					uiLayoutPromopacks.TryGetValue(UI_LAYOUT_AFTER_LOGIN_ID, out result);
				return result;
			}
		}
		#endregion

		/// <summary>
		/// Получение бонусов для PlayReal
		/// </summary>
		public IPromise<IBackendInventoryChanges> ReciveConnectRewards()
		{
			var achievementsService = BackendData != null
				? BackendData.Inventory.Achievements
				: null;
			if (achievementsService == null)
				return RSG.Promise<IBackendInventoryChanges>.Rejected(new InvalidOperationException("Achievements service is not defined"));

			// Adds progress of 1 to the connect achievement and passes the resulting inventory
			// changes on as the promise value.
			return achievementsService
				.UpdateAchievementProgress(PLAYREAL_ACHIVEMENT_ID, 1)
				.Then((transaction) => RSG.Promise<IBackendInventoryChanges>.Resolved(transaction));
		}

		public BackendInventoryAchievementRewardStatus GetConnectRewardsStatus()
		{
			var achievementsService = BackendData != null
				? BackendData.Inventory.Achievements
				: null;
			// A user with no id reports Undefined even while the backend is available.
			if (achievementsService == null || IsEmpty)
				return BackendInventoryAchievementRewardStatus.Undefined;

			return achievementsService
				.GetAchievementState(PLAYREAL_ACHIVEMENT_ID)
				.RewardStatus;
		}

		#region Methods
		public void Reset()
		{
			// With no stored user there is nothing to clear and no change event is raised.
			if (IsEmpty)
				return;

			try
			{
				if (ES2.Exists("PlayReal"))
					ES2.Delete("PlayReal");

				login_name = null;
				user_id = 0;
			}
			catch (Exception e)
			{
				Debug.LogError(string.Format("[PlayReal] Reseting user info failed with Error = {0}", e));
			}

			// Raised even when the storage call threw and was only logged.
			NotifyPropertyChanged(String.Empty);
		}

		public void Save(RentaBex.Common.Plugin.Domain.ApiResponseUser user)
		{
			if (user == null)
				return;

			// A response without a positive id clears the stored user instead of saving it.
			if (user.user_id <= 0)
			{
				Reset();
				return;
			}

			try
			{
				// Storage is written before the fields, so if saving throws, the in-memory values
				// keep the previous user.
				ES2.Save(user.login_name, "PlayReal?tag=login_name");
				ES2.Save(user.user_id, "PlayReal?tag=user_id");

				login_name = user.login_name;
				user_id = user.user_id;
			}
			catch (Exception e)
			{
				Debug.LogError(string.Format("[PlayReal] Saving user info failed with Error = {0}", e));
			}

			NotifyPropertyChanged(String.Empty);
		}
		#endregion

		public IList<BackendItemCount<ICurrency>> GetRewards()
		{
			var rewards = new List<BackendItemCount<ICurrency>>();
			if (BackendData == null)
				return rewards;

			var achievementsService = BackendData.Inventory != null
				? BackendData.Inventory.Achievements
				: null;
			if (achievementsService == null)
				return rewards;

			var inventoryRewards = achievementsService.GetAchievementRewards(PLAYREAL_ACHIVEMENT_ID);
			if (inventoryRewards == null)
				return rewards;
			
			foreach (var reward in inventoryRewards)
			{
				ICurrency currency;
				// Rewards whose label is not a known currency are skipped. The quantity is cast to
				// int.
				if (BackendData.Currencies.TryGetValue(reward.ItemLabel, out currency))
				{
					rewards.Add(new BackendItemCount<ICurrency>
					{
						Item = currency,
						Count = (int)reward.Quantity,
					});
				}
			}
			return rewards;
		}

		#region INotifyPropertyChanged
		/// <summary>
		/// Keeps subscribers out of serialization.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged(String propertyName = "")
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
