/*
 * Sets the tutorial trigger when a mission's passed state matches the configured condition. If the
 * mission id is empty, or no mission in backend data has that id, nothing happens and the trigger
 * stays off. Otherwise it waits for backend initialization plus one more frame and checks once. If
 * the condition is unmet, it watches the mission's property changes until the condition holds,
 * then unsubscribes.
 */
using System.Collections;
using System.ComponentModel;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> Use this script to trigger tutorial step when given mission is finished. </summary>
    public class UITutorialCustomTriggerMissionFinished : UITutorialCustomTrigger
    {
        /// <summary> Mission ID to track. </summary>
        [SerializeField]
        private string missionId = default;

        /// <summary> Invert trigger condition. </summary>
        [SerializeField]
        private bool negateCondition = default;

        private IBackendMission mission = null;

        private void OnMissionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // With negateCondition false this fires once the mission is passed; with it true, it
            // fires while the mission is not passed. For example, passed=false and negate=true
            // gives false != true, so the trigger is set.
            if (this.mission.IsMissionPassed != this.negateCondition)
            {
                this.IsTriggered = true;

                // Done.
                this.mission.PropertyChanged -= this.OnMissionPropertyChanged;
            }
        }

        private IEnumerator Start()
        {
            // Unknown mission.
            if (string.IsNullOrEmpty(this.missionId))
            {
                yield break;
            }

            // Wait for initialization.
            while (BackendManager.Instance == null)
            {
                yield return null;
            }
            while (!BackendManager.Instance.IsInitialized)
            {
                yield return null;
            }

            yield return null;
            this.mission = BackendManager.Instance.Data.Missions.GetValueSafely(this.missionId);
            if (this.mission == null) yield break;

            if (this.mission.IsMissionPassed != this.negateCondition)
            {
                this.IsTriggered = true;
            }
            else
            {
                // Not finished or passed yet.
                this.mission.PropertyChanged += OnMissionPropertyChanged;
            }
        }

        /// <summary>
        /// The handler is added only when the first check fails, and it removes itself on success,
        /// so unsubscribing is needed only while the trigger is still off.
        /// </summary>
        private void OnDestroy()
        {
            // Done.
            if (this.mission != null && !this.IsTriggered)
            {
                this.mission.PropertyChanged -= this.OnMissionPropertyChanged;
            }
        }
    }
}
