/*
 * Keeps "have weapon" achievements up to date. For each achievement not yet achieved, it counts
 * the unhidden weapons that pass the achievement's weapon and rarity filters and whose level is at
 * least the achievement's main value, and it raises the stored progress to that count. Initialize
 * subscribes to the weapons catalog once and runs a first pass. Each PropertyChanged of the
 * catalog runs the whole pass again. Dispose, also called from OnDestroy, removes the
 * subscription.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Weapons;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.Achivements.Handlers
{
    // "have weapon": the first relation (a weapon) and the second (a rarity) may be any; the main value is the level to reach
    public class AchivementWeaponsHandler : AchivementHandler
    {
        /// <summary>
        /// Catalog this handler listens to. It is non-null only between a subscribing Initialize
        /// and Dispose, and that is what keeps the handler from subscribing twice.
        /// </summary>
        private IBackendWeaponsCatalog weapons;

        private static bool IsRelated(string relationId)
        {
            // A null, empty or ANY relation id turns the filter off, so that criterion accepts
            // every weapon.
            return !string.IsNullOrEmpty(relationId) && !string.Equals(relationId, ConstantsAchievements.ANY_RELATION_ID);
        }

        private static bool IsFitting(IBackendAchievement achievement, IWeapon weapon)
        {
            // A weapon without static info fits no achievement, so it never adds to progress.
            if (weapon == null || weapon.StaticInfo == null)
            {
                return false;
            }

            if (IsRelated(achievement.FirstRelationID) && !string.Equals(achievement.FirstRelationID, weapon.StaticInfo.Id))
            {
                return false;
            }

            // When a rarity filter is set, a weapon that has no rarity fails the filter instead of
            // passing it.
            if (IsRelated(achievement.SecondtRelationID) && (weapon.StaticInfo.Rarity == null || !string.Equals(achievement.SecondtRelationID, weapon.StaticInfo.Rarity.Id)))
            {
                return false;
            }

            return true;
        }

        public static int GetAchivementRelatedMainValue(IBackendAchievement achievement)
        {
            return achievement != null ? achievement.MainValue : 0;
        }

        public static int GetAchivementRelatedCheckedValue(IBackendAchievement achievement, IWeapon weapon)
        {
            // Gives the weapon's level number when the weapon passes the filters and has a level,
            // and 0 otherwise.
            return achievement != null && IsFitting(achievement, weapon) && weapon.Level != null ? weapon.Level.Number : 0;
        }

        public static IEnumerable<int> GetAchivementRelatedFilteredCheckedValues(IBackendAchievement achievement, IBackendWeaponsCatalog weapons)
        {
            List<int> values = weapons == null
                ? new List<int>()
                : weapons.GetUnhidedWeapons().Where(weapon => IsFitting(achievement, weapon)).Select(weapon => GetAchivementRelatedCheckedValue(achievement, weapon)).ToList();
            // The result is never empty. With no catalog or no fitting weapon it is a single 0,
            // which the progress count then rejects because it needs a value above 0.
            return values.Count != 0 ? values : new List<int> { 0 };
        }

        public void UpdateAchievementsProgress()
        {
            BackendManager backendManager = Singleton<BackendManager>.Instance;
            if (backendManager == null || !backendManager.IsInitialized || backendManager.Data.Achievements == null)
            {
                return;
            }

            BackendData data = backendManager.Data;
            IEnumerable<IBackendAchievement> achievements = data.Achievements.Values
                .SelectMany(group => group.Achievements)
                .Where(achievement => achievement.Type == ConstantsAchievements.Type.have_weapon);

            foreach (IBackendAchievement achievement in achievements)
            {
                BackendInventoryAchievementState state = achievement.GetAchievementState();
                if (state.IsAchieved)
                {
                    continue;
                }

                int mainValue = GetAchivementRelatedMainValue(achievement);
                // Example: a main value of 3 with fitting weapons at levels 2, 3 and 5 gives
                // progress 2.
                int progress = GetAchivementRelatedFilteredCheckedValues(achievement, data.Weapons).Count(value => value > 0 && mainValue <= value);
                // Caps progress at the requirement and treats a requirement of 0 or less as 1.
                // With requirement 1, the example above stores 1.
                progress = Mathf.Min(progress, Mathf.Max(state.Requirement, 1));
                // Progress only goes up here. A lower recount, for example after a weapon is lost,
                // leaves the stored value as it is.
                if (progress > state.Progress)
                {
                    // Update failures are only logged. The next catalog change retries, because
                    // the stored progress is still below the new count.
                    achievement.UpdateAchievementProgress(progress)
                        .Catch(e => Debug.LogWarning(string.Format("[Achivements] Progress of {0} is not updated: {1}", ((IId)achievement).Id, e.Message), this));
                }
            }
        }

        private void OnWeaponsChanged(object sender, PropertyChangedEventArgs e)
        {
            this.UpdateAchievementsProgress();
        }

        public override void Initialize()
        {
            base.Initialize();

            BackendManager backendManager = Singleton<BackendManager>.Instance;
            // The null check on this.weapons keeps a second Initialize from adding another
            // handler.
            if (this.weapons == null && backendManager != null && backendManager.Data != null && backendManager.Data.Weapons != null)
            {
                this.weapons = backendManager.Data.Weapons;
                this.weapons.PropertyChanged += this.OnWeaponsChanged;
            }

            // Runs even when no catalog was found. The pass itself returns early until the backend
            // is initialized.
            this.UpdateAchievementsProgress();
        }

        public override void Dispose()
        {
            base.Dispose();

            // A second Dispose finds the field null and skips the unsubscribe.
            if (this.weapons != null)
            {
                this.weapons.PropertyChanged -= this.OnWeaponsChanged;
                this.weapons = null;
            }
        }

        private void OnDestroy()
        {
            this.Dispose();
        }
    }
}
