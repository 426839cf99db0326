/*
 * Offers Inspector-wired UnityEvents for the outcomes of showing a reward ad: executed, finished,
 * skipped, failed and not ready. Execution invokes only OnAdNotReady, so whatever is hooked to
 * that event runs each time the action executes, and the other four events are not raised here.
 */
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Types;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace Selrolor.Zombicide.UI.Advertisments
{
    public class UIRewardAdDisplayAction : UIAction
    {
        [Inject]
        private ProjectReconnector projectReconnecter;

        [SerializeField]
        UnityEngine.Events.UnityEvent OnAdExecuted;

        [SerializeField]
        UnityEngine.Events.UnityEvent OnAdFinished;

        [SerializeField]
        UnityEngine.Events.UnityEvent OnAdSkipped;

        [SerializeField]
        UnityEngine.Events.UnityEvent OnAdFailed;

        [SerializeField]
        UnityEngine.Events.UnityEvent OnAdNotReady;

        public UIRewardAdDisplayAction() { }

        protected override void Execution()
        {
            OnAdNotReady.Invoke();
        }
    }
}
