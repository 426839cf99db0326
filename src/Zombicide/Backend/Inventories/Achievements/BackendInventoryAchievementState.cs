/*
 * Holds a snapshot of one achievement: its progress, its requirement and two statuses. The reward
 * status is a flag set, so IsReceived tests only the Received bit and ignores whether a reward was
 * Envisaged or NotEnvisaged.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Achievements
{
    public struct BackendInventoryAchievementState
    {
        public int Progress;

        public int Requirement;

        public BackendInventoryAchievementProgressStatus ProgressStatus;

        public BackendInventoryAchievementRewardStatus RewardStatus;

        public bool IsAchieved
        {
            get { return this.ProgressStatus == BackendInventoryAchievementProgressStatus.Achieved; }
        }

        public bool IsReceived
        {
            get { return (this.RewardStatus & BackendInventoryAchievementRewardStatus.Received) == BackendInventoryAchievementRewardStatus.Received; }
        }
    }
}
