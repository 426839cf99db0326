/*
 * Promised action that claims the connect rewards for the injected PlayRealUserInfo and logs a
 * content-unlock analytics event. The returned promise settles with the rewards request. Without
 * user info it resolves at once.
 */
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Services.AmplitudeSDK.Events;
using Selrolor.Zombicide.Services.PlayRealSDK;
using Selrolor.Zombicide.UI.DB;
using RSG;
using Zenject;

namespace Selrolor.Zombicide.UI.PlayRealSDK
{
    public class UIPlayRealRewardsCollectAction : UIDbPromisedAction<PlayRealUserInfo>
    {
        [Inject]
        public override void Install(PlayRealUserInfo value) {
            base.Install(value);
        }

        protected override IPromise GetPromise() {
            IPromise promise = Promise.Resolved();
            // The null-conditional makes rewardsPromise null when no user info is installed, which
            // leaves the already-resolved default promise in place.
            IPromise<IBackendInventoryChanges> rewardsPromise = Data?.ReciveConnectRewards();

            // The event is logged on every execution, even when no rewards request is made.
            var unlockEvent = new AmplitudeContentUnlockEvent();
            unlockEvent.ContentId = "ch_josh";
            unlockEvent.UnlockReason = AmplitudeContentUnlockReason.PlayrealReward;
            unlockEvent.LogEvent();

            if (rewardsPromise != null) {
                // Then drops the inventory changes and turns the result into a plain IPromise. A
                // rejection still propagates to the caller.
                promise = rewardsPromise.Then(changes => Promise.Resolved());
            }

            return promise;
        }
    }
}
