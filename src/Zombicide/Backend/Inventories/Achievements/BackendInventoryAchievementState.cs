namespace Selrolor.Zombicide.Backend.Inventories.Achievements
{
    /// <summary>
    /// State of an achievement in the inventory: its progress towards its requirement and the status of its rewards.
    /// </summary>
    public struct BackendInventoryAchievementState
    {
        /// <summary>
        /// Progress made so far.
        /// </summary>
        public int Progress;

        /// <summary>
        /// Progress needed to achieve it.
        /// </summary>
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
