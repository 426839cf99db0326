using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> Use this script to trigger tutorial step when the custom triggers of the group satisfy the defined condition. </summary>
    public sealed class UITutorialCustomTriggerGroup : UITutorialCustomTrigger
    {
        /// <summary> Work modes. 
        /// all - all custom triggers in group are triggered
        /// any - any custom trigger is triggered
        /// not - no custom triggers triggered in group </summary>
        public enum Conditions { all, any, not }

        /// <summary> Current work mode. </summary>
        [SerializeField]
        private Conditions condition = default;

        /// <summary> Custom tigger groups. 
        /// If custom tiggers are ommited, they will be automatically retrieved from this GameObject and all of it's childern. </summary>
        [SerializeField]
        private List<UITutorialCustomTrigger> customTriggers;

        /// <summary> Receives current triggering state. </summary>
        /// <returns> true - if the condition of the current work mode is satisfied, false - otherwise. </returns> 
        private bool GetTriggerState()
        {
            // Nothing to check.
            if (this.customTriggers.Count == 0) return (false);

            // Because of the empty-list check above, an empty list is false in every mode, so all
            // and not are never vacuously true.
            switch (this.condition)
            {
                // All.
                case Conditions.all:
                    {
                        for (int i = this.customTriggers.Count - 1; i >= 0; --i)
                        {
                            var customTrigger = this.customTriggers[i];
                            // A null entry counts as not triggered: it fails all, never satisfies
                            // any and never blocks not.
                            var isCustomTriggerTriggered =
                                customTrigger != null && customTrigger.IsTriggered;
                            if (!isCustomTriggerTriggered) return (false);
                        }
                        return (true);
                    }

                // At least one.
                case Conditions.any:
                    {
                        for (int i = this.customTriggers.Count - 1; i >= 0; --i)
                        {
                            var customTrigger = this.customTriggers[i];
                            var isConditionSatisfied =
                                customTrigger != null && customTrigger.IsTriggered;
                            if (isConditionSatisfied) return (true);
                        }
                        return (false);
                    }

                // Not. None of the custom triggers are fullfiled.
                case Conditions.not:
                    {
                        for (int i = this.customTriggers.Count - 1; i >= 0; --i)
                        {
                            var customTrigger = this.customTriggers[i];
                            var isConditionSatisfied =
                                customTrigger != null && customTrigger.IsTriggered;
                            if (isConditionSatisfied) return (false);
                        }
                        return (true);
                    }
            }

            // Reached only for a serialized value outside the enum.
            return (false);
        }

        /// <summary>
        /// Any property change on any tracked trigger re-evaluates the whole group, not only the
        /// sender.
        /// </summary>
        private void OnCustomTriggerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Check.
            this.IsTriggered = this.GetTriggerState();
        }

        private void Start()
        {
            // Nothing is defined. Try to get all from childern.
            if (this.customTriggers.Count == 0)
            {
                // Fills the serialized list in place with active triggers only, since
                // includeInactive is not passed. The search also returns this component, because
                // it is a trigger on the same GameObject. It is removed so the group does not
                // track itself.
                this.GetComponentsInChildren(this.customTriggers);
                this.customTriggers.Remove(this);
            }

            // Track.
            foreach (var customTrigger in this.customTriggers)
            {
                if (customTrigger == null) continue;

                // OnDestroy unsubscribes from this same list, so the list must not change between
                // Start and OnDestroy.
                customTrigger.PropertyChanged += OnCustomTriggerPropertyChanged;
            }

            // Check.
            this.IsTriggered = this.GetTriggerState();
        }

        /// <summary>
        /// Null entries were never subscribed, so they are skipped here too.
        /// </summary>
        private void OnDestroy()
        {
            // Track.
            foreach (var customTrigger in this.customTriggers)
            {
                if (customTrigger == null) continue;

                customTrigger.PropertyChanged -= OnCustomTriggerPropertyChanged;
            }
        }
    }
}
