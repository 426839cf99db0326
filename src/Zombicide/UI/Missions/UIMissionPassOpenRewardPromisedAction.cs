/*
 * Starts opening the next mission pass reward. It builds a step for the slot about to open,
 * installs it into children, then returns the backend's opening promise.
 */
using Selrolor.Zombicide.UI.DB;
using RSG;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionPassOpenRewardPromisedAction : UIDbPromisedAction<UIMissionRewardZombiesItem>
    {
        protected override bool IsBlockingAction()
        {
            return false;
        }
        
        protected override IPromise GetPromise()
        {
            if (Data.Mission == null) return null;
            var state = Data.Mission.GetMissionPassTransactionState();
            
            // Returns null without building a step when the mission is missing or no rewards
            // remain.
            if (state.RemainRewardsCount <= 0) return null;
            
            // The next slot index equals the number of openings already recorded. For example,
            // with 2 opened the new step gets index 2 and RewardsRarities[2].
            var startedTransactionRewardIndex = state.RewardsOpenings.Count;
            var uiMissionPassStep = new UIMissionPassStep()
            {
                Mission = Data.Mission,
                CardsHolder = Data.CardsHolder,
                IsRestored = false,
                RewardIndex = startedTransactionRewardIndex,
                RarityItem = state.RewardsRarities[startedTransactionRewardIndex]
            };

            UIContainer<UIMissionPassStep>.InstallInChildren(this, uiMissionPassStep);

            return Data.Mission.OpenNextMissionPassReward();
        }
    }
}
