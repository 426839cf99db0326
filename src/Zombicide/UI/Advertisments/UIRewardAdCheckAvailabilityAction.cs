/*
 * Answers a reward-ad availability check through Inspector-wired UnityEvents; Execution invokes
 * only OnNotAvailable, so listeners on OnAvailable are not reached by this code.
 */
using Selrolor.Zombicide.Types;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace Selrolor.Zombicide.UI.Advertisments
{
    public class UIRewardAdCheckAvailabilityAction : UIAction
    {
        [SerializeField]
        UnityEngine.Events.UnityEvent OnAvailable;

        [SerializeField]
        UnityEngine.Events.UnityEvent OnNotAvailable;

        public UIRewardAdCheckAvailabilityAction() { }

        protected override void Execution()
        {
            OnNotAvailable.Invoke();
        }
    }
}
