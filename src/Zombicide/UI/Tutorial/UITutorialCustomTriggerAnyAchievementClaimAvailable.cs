/*
 * Sets the tutorial trigger once any achievement is achieved but not yet received. After the
 * backend manager exists and is initialized, every achievement group is scanned once. If none
 * qualifies, the catalog's property-change event is watched, and only the group named by each
 * change is rechecked. The trigger only goes from false to true: once it is set, the subscription
 * is dropped and the catalog reference cleared.
 */
using System.Collections;
using System.ComponentModel;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> Use this script to trigger tutorial step when any achievement claim is available. </summary>
    public sealed class UITutorialCustomTriggerAnyAchievementClaimAvailable : UITutorialCustomTrigger
    {
        /// <summary>
        /// Non-null only while subscribed to the catalog; OnDestroy relies on this to decide
        /// whether to unsubscribe.
        /// </summary>
        private IBackendAchievementGroupsCatalog achievements = default;

        private bool GetClaimAvailability(IBackendAchievementGroup ag)
        {
            // True if any achievement in the group is achieved but not received; an empty group
            // gives false.
            return (ag.Achievements.Any(a =>
            {
                BackendInventoryAchievementState achTimeState = a.GetAchievementState();
                return (achTimeState.IsAchieved && !achTimeState.IsReceived);
            }));
        }

        /// <summary>
        /// The event's property name is used as the catalog key of the changed group.
        /// </summary>
        private void OnMissionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Check only the changed achievement group (to avoid checking all groups).
            bool isClaimAvailable = this.GetClaimAvailability(this.achievements[e.PropertyName]);
            if (isClaimAvailable)
            {
                this.IsTriggered = true;

                // Done.
                this.achievements.PropertyChanged -= this.OnMissionPropertyChanged;
                // Clearing the reference stops OnDestroy from unsubscribing a second time.
                this.achievements = null;
            }
        }

        private IEnumerator Start()
        {
            while (BackendManager.Instance == null)
            {
                yield return null;
            }

            while (!BackendManager.Instance.IsInitialized)
            {
                yield return null;
            }

            bool isClaimAvailable = BackendManager.Instance.Data.Achievements.Values.Any(this.GetClaimAvailability);
            if (isClaimAvailable)
            {
                this.IsTriggered = true;
            }
            else
            {
                this.achievements = BackendManager.Instance.Data.Achievements;
                this.achievements.PropertyChanged += this.OnMissionPropertyChanged;
            }
        }

        private void OnDestroy()
        {
            if (this.achievements != null)
            {
                this.achievements.PropertyChanged -= this.OnMissionPropertyChanged;
                this.achievements = null;
            }
        }
    }
}
