/*
 * Builds the display state of achievements. A registered view that accepts the achievement's type
 * formats it; otherwise a default state is built from the localized name and description templates
 * and the achievement's progress. Initialize only checks that the backend and its achievement
 * catalog are ready. Switching online or offline only sets a flag, and Dispose forgets the views
 * and resets both flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.Tools;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Achivements
{
    public class AchivementsManager : MonoBehaviour, IDisposable
    {
        private readonly List<AchivementView> views = new List<AchivementView>();

        public bool IsInitialized { get; private set; }

        // Offline, the achievements are only followed on the device
        public bool IsOnline { get; private set; }

        public IPromise Initialize()
        {
            BackendManager backendManager = Singleton<BackendManager>.Instance;
            // Reports failure by rejecting the promise instead of throwing, so callers handle it
            // in the promise chain.
            if (backendManager == null || !backendManager.IsInitialized || backendManager.Data.Achievements == null)
            {
                return Promise.Rejected(new InvalidOperationException("Achievements cannot be initialized: backend is not initialized"));
            }

            this.IsInitialized = true;
            return Promise.Resolved();
        }

        public void SwitchToOffline()
        {
            this.IsOnline = false;
        }

        public IPromise SwitchToOnline()
        {
            this.IsOnline = true;
            // Resolves at once because nothing is contacted here.
            return Promise.Resolved();
        }

        public void RegisterAchivementsView(AchivementView view)
        {
            // Nulls and duplicates are ignored.
            if (view != null && !this.views.Contains(view))
            {
                this.views.Add(view);
            }
        }

        public void UnrregisterAchivementsView(AchivementView view)
        {
            this.views.Remove(view);
        }

        public AchivementViewState GetAchivementViewState(IBackendAchievement achievement)
        {
            if (achievement == null)
            {
                // A null achievement gives an empty default state rather than an error.
                return new AchivementViewState();
            }

            // The first registered view that accepts the type wins, so registration order decides
            // between views for the same type. Destroyed views compare equal to null and are
            // skipped.
            AchivementView view = this.views.FirstOrDefault(item => item != null && item.IsFittableType(achievement.Type));
            if (view != null)
            {
                return view.GetAchivementViewState(achievement);
            }

            BackendInventoryAchievementState state = achievement.GetAchievementState();
            // The "loc_name" and "loc_description" texts are localized and then filled with
            // progress, requirement and main value; both relation names are empty in this default.
            string name = achievement.Properties.GetStringSafely("loc_name").Localize(string.Empty);
            string description = achievement.Properties.GetStringSafely("loc_description").Localize(string.Empty);
            return new AchivementViewState
            {
                Name = AchivementView.FormatAchivementRelatedText(name, state.Requirement, state.Progress, null, null, achievement.MainValue),
                Description = AchivementView.FormatAchivementRelatedText(description, state.Requirement, state.Progress, null, null, achievement.MainValue),
                Progress = state.Progress,
                Requirement = state.Requirement
            };
        }

        public void Dispose()
        {
            // Resets both flags as well, so Initialize has to succeed again before the manager
            // reports itself initialized.
            this.views.Clear();
            this.IsInitialized = false;
            this.IsOnline = false;
        }
    }
}
