/*
 * Holds the ordered chain of purchasable rank updates for one character and presents whichever one
 * is current as the character's rank. The constructor builds one update per "ranks" entry that has
 * a matching resource, and all of them share one lazy ability list. It then picks the current
 * rank, either from a progress parameter override or by scanning backward for the highest rank
 * that is done or blocked. The rank after it becomes the next update: its buy operations back the
 * update price, state and Update calls. Its PropertyChanged event is subscribed, so a purchase
 * re-runs the selection and re-raises a notification for all properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Services;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using Object = System.Object;

namespace Selrolor.Zombicide.Backend {
	public class BackendCharacterRankUpdatable : ICharacterRankUpdatable, INotifyPropertyChanged {
		#region fields

		/// <summary>
		/// Cache for AllBaseAbilitiesLevels, filled on first read and never reset.
		/// </summary>
		private List<IAbilityLevel> allBaseAbilityLevels;

		private const string ITEM_LABEL_FORMAT_FOR_UPDATES = "cr_{0}_{1}";
		private const string FIELD_KEY_FOR_ABILITIES = "abilities";
		private const string FIELD_KEY_FOR_RANKS = "ranks";
		private const string PARAMETERS_KEY_FOR_RANK_OVERRIDE = "rank";
		/// <summary>
		/// Starts empty, so loops over Length and IndexOf still work when the source has no ranks.
		/// </summary>
		private readonly ICharacterRankUpdate[] allUpdates = new ICharacterRankUpdate[0];

		private ICharacterRankUpdate currentUpdate;

		/// <summary>
		/// The rank following currentUpdate in allUpdates, and the only update whose
		/// PropertyChanged this object subscribes to.
		/// </summary>
		private ICharacterRankUpdate nextUpdate;

		#endregion

		#region constructor

		public BackendCharacterRankUpdatable(IDictionary<string, object> source, BackendData backendData,
			ICharacterLevel characterLevel, BackendCharacterRankRelations characterRankRelations) {
			var characterId = BackendHelpers.GetStringSafely(source, "label");
			var abilitiesNamesList = BackendHelpers.GetStringsListSafely(source, FIELD_KEY_FOR_ABILITIES);
			// One lazy link list is shared by every rank of this character, so all ranks resolve
			// abilities by the same position.
			var lazyAbilities =
				new BackendLazyLinksList<IAbility>(abilitiesNamesList.ToArray(), backendData.Abilities, null);
			var providedUpdates = BackendHelpers.GetDictionariesListSafely(source, FIELD_KEY_FOR_RANKS);
			if (providedUpdates != null) {
				// Sized to every entry. Entries with null data or no matching resource leave a
				// null slot, so later code skips nulls.
				allUpdates = new ICharacterRankUpdate[providedUpdates.Count];
				for (int i = 0; i < providedUpdates.Count; i++) {
					var updateData = providedUpdates[i];
					var itemLabel = BackendHelpers.GetStringSafely(updateData, "label");
					// The resource is looked up in the BackendManager singleton's data, not in the
					// backendData argument.
					var itemDescriptor = BackendHelpers.GetValueSafely(Singleton<BackendManager>.Instance.Data.Resources,
						itemLabel, null);
					if (updateData != null && itemDescriptor != null) {
						allUpdates[i] = new BackendCharacterRankUpdate(updateData, itemDescriptor, lazyAbilities, backendData, characterLevel, characterRankRelations);
					}
				}
			}

			var parameters = Parameters.GetCharacterProgress(characterId);
			// A non-empty override from the character's progress parameters forces the current
			// rank by id instead of by trade status.
			var currentUpdateIdOverride =
				BackendHelpers.GetStringSafely(parameters, PARAMETERS_KEY_FOR_RANK_OVERRIDE);

			this.ReinitializeUdatesState(currentUpdateIdOverride);
		}

		#endregion

		#region properties

		public IList<IAbilityLevel> AllBaseAbilitiesLevels {
			get {
				if (this.allBaseAbilityLevels != null) {
					return this.allBaseAbilityLevels;
				}

				this.allBaseAbilityLevels = new List<IAbilityLevel>();
				// The baseline is the ability count of the first rank, or 0 when it is missing.
				// For example, counts 2,2,3,3,4 add the third rank's last entry and the fifth
				// rank's last entry. The first rank's own abilities are never added.
				var maxAbilitiesLevels = (this.AllUpdates != null && this.AllUpdates.Count > 0 && this.AllUpdates[0] != null)
					? this.AllUpdates[0].AbilitiesLevels.Count
					: 0;
				for (var i = 0; i < this.AllUpdates.Count; i++) {
					if (this.AllUpdates[i] == null) {
						continue;
					}

					if (this.AllUpdates[i].AbilitiesLevels.Count > maxAbilitiesLevels) {
						this.allBaseAbilityLevels.Add(this.AllUpdates[i].AbilitiesLevels[this.AllUpdates[i].AbilitiesLevels.Count - 1]); 
						maxAbilitiesLevels = this.AllUpdates[i].AbilitiesLevels.Count;
					}
				}
				
				return this.allBaseAbilityLevels;
			}
		}

		#endregion

		#region interface implementation

		public string Id {
			// This and the members below delegate to the current rank, returning null or 0 when
			// none was selected.
			get { return this.currentUpdate != null ? this.currentUpdate.Id : null; }
		}

		public IDictionary<string, object> Properties {
			get { return this.currentUpdate != null ? this.currentUpdate.Properties : null; }
		}

		public int Number {
			get { return this.currentUpdate != null ? this.currentUpdate.Number : 0; }
		}

		public IList<IAbilityLevel> AbilitiesLevels {
			get { return this.currentUpdate != null ? this.currentUpdate.AbilitiesLevels : null; }
		}

		public IList<int> AbilitiesLevelsNumbers {
			get { return this.currentUpdate != null ? this.currentUpdate.AbilitiesLevelsNumbers : null; }
		}

		public ISkill TryGetSkill(ConstantsSkills.Skill skill) {
			return this.currentUpdate != null ? this.currentUpdate.TryGetSkill(skill) : null;
		}

		public int StarsCount {
			get { return this.currentUpdate != null ? this.currentUpdate.StarsCount : 0; }
		}

		public IList<ICharacterRankUpdate> AllUpdates {
			get { return this.allUpdates; }
		}

		public ICharacterRankUpdate CurrentUpdate {
			get { return this.currentUpdate; }
		}

		public ICharacterRankUpdate NextUpdate {
			get {
				// Recomputed from array position on each read. It is null when the current rank is
				// last or not found.
				var index = Array.IndexOf(this.allUpdates, this.currentUpdate);
				return index != -1 && index < this.allUpdates.Length - 1 ? this.allUpdates[index + 1] : null;
			}
		}

		/// <summary>
		/// Price, state and purchase refer to the next rank, not the current one.
		/// </summary>
		public IPrice GetUpdatePrice(TradeMode mode = TradeMode.Regular) {
			return this.nextUpdate != null ? this.nextUpdate.GetBuyPrice(mode) : null;
		}

		public TradeState GetUpdateState() {
			return this.nextUpdate != null ? this.nextUpdate.GetBuyState() : TradeState.unavailable;
		}

		public TradePossibilityState GetUpdatePossibilityState(TradeMode mode) {
			return this.nextUpdate != null
				? this.nextUpdate.GetBuyPossibilityState(mode)
				: TradePossibilityState.unavailable;
		}

		/// <summary>
		/// The rank change itself reaches this object through the next rank's PropertyChanged,
		/// which that rank raises after a successful purchase.
		/// </summary>
		public RSG.IPromise<IBackendInventoryChanges> Update(TradeMode mode = TradeMode.Regular) {
			return this.nextUpdate != null
				? this.nextUpdate.Buy(mode)
				: RSG.Promise<IBackendInventoryChanges>.Rejected(
					new Exception(BackendTradeAssertsMessages.GetUpdateNotDefinedMsg(this)));
		}

		#endregion

		protected void OnNextUpdatePropertyChanged(object sender, PropertyChangedEventArgs e) {
			// Re-selects current and next before notifying, so listeners read the new rank.
			this.ReinitializeUdatesState(null);
			this.NotifyPropertyChanged(string.Empty);
		}

		private void ReinitializeUdatesState(string currentUpdateIdOverride) {
			// unsubscribe from changes to next update
			if (this.nextUpdate != null) {
				// Dropping the old subscription first prevents stale ranks from triggering
				// re-selection and stops repeated calls from stacking handlers.
				this.nextUpdate.PropertyChanged -= this.OnNextUpdatePropertyChanged;
			}

			this.nextUpdate = null;
			this.currentUpdate = null;

			var shouldUseOverride = !string.IsNullOrEmpty(currentUpdateIdOverride);
			// Scans from the last rank down, and the previous candidate becomes next at each step.
			// With statuses Done, Done, Available, Available, the scan stops at index 1: current
			// is rank 1 and next is rank 2. If nothing stops the scan, or the override matches no
			// id, current ends at index 0 and next at index 1.
			for (int i = this.allUpdates.Length - 1; i >= 0; i--) {
				this.nextUpdate = this.currentUpdate;
				this.currentUpdate = this.allUpdates[i];

				if (shouldUseOverride) {
					// The null-conditional operator lets null slots be passed over without
					// throwing.
					if (string.Equals(this.currentUpdate?.Id, currentUpdateIdOverride)) {
						break;
					}
				} else {
					// Null slots count as Unavailable, so the scan never stops on them.
					var unlockStatus = this.currentUpdate != null
						? this.currentUpdate.GetBuyState().Status
						: TradeStatus.Unavailable;
					if (unlockStatus == TradeStatus.Done || unlockStatus == TradeStatus.Blocked) {
						break;
					}
				}
			}

			// subscribe on changes to next update
			if (this.nextUpdate != null) {
				// Only the newly chosen next rank is watched, because its purchase is what moves
				// the current rank forward.
				this.nextUpdate.PropertyChanged += this.OnNextUpdatePropertyChanged;
			}
		}

		#region private methods

		#region events declaration

		public event PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged(string propertyName = "") {
			if (this.PropertyChanged != null) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#endregion
	}
}
