/*
 * Read-only tuning values for scavenge missions: reward and zombie HP multipliers for each
 * difficulty, a chapter range, one gacha id per tier, and a zombie drop amount.
 */
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.MainBuildingRelations
{
    public interface IBackendMainBuildingRelationSettings
    {
        /// <summary>
        /// The multipliers are decimals, so scaling stays exact in base ten. For example, 1.5 times
        /// 10 gives exactly 15.
        /// </summary>
        decimal ScavengeNormalRewardMultiplier { get; }
        decimal ScavengeHardRewardMultiplier { get; }
        decimal ScavengeNightmareRewardMultiplier { get; }
        decimal ScavengeNormalZombieHpMultiplier { get; }
        decimal ScavengeHardZombieHpMultiplier { get; }
        decimal ScavengeNightmareZombieHpMultiplier { get; }
        int ScavengeFirstChapter { get; }
        int ScavengeLastChapter { get; }
        string ScavengeBronzeGachaId { get; }
        string ScavengeSilverGachaId { get; }
        string ScavengeGoldGachaId { get; }
        int ZombieDropAmount { get; }
    }
}
