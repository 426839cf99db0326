using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    /// <summary> Use this script to trigger tutorial step when the tutorial target is enabled with defined ID. </summary>
    public class UITutorialCustomTriggerTargetEnabled : UITutorialCustomTrigger
    {
        /// <summary> Target ID to track. </summary>
        [SerializeField]
        private string _id;

        private void Awake()
        {
            // The static event is held from Awake to OnDestroy, including while the component is
            // disabled.
            UITutorialTarget.TutorialTargetEnabled += OnTargetEnabledFired;
        }

        private void OnDestroy()
        {
            UITutorialTarget.TutorialTargetEnabled -= OnTargetEnabledFired;
        }

        /// <summary>
        /// Null or empty ids are ignored, so an unset _id never triggers. Once true, it stays true.
        /// </summary>
        private void OnTargetEnabledFired(string id)
        {
            if (id!=null && id!= string.Empty && this._id == id)
            {
                this.IsTriggered = true;
            }
        }
    }
}
