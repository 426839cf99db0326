/*
 * Interface for a catalog mission. It reports pass state, completes or resets progress through
 * achievement transactions, and drives a mission pass transaction. The begin, open, end, fail,
 * repeat and resume steps of that transaction each return a promise.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using Selrolor.Zombicide.Backend.Types;
using RSG;
using System.Collections.Generic;
using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Missions
{
    public interface IBackendMission :
        IBackendCatalogItem<IBackendMissionsCatalog>,
        IEntity,
        INotifyPropertyChanged,
        IRewardable
    {
        bool IsMissionPassed { get; }
        bool IsMissionPassedPerfectly { get; }
        bool IsMissionPassTransactionActive { get; }

        IBackendMissionPassRewardsPromotion MissionPassRewardsPromotion { get; }
        IBackendMissionStaticInfo StaticInfo { get; }
        /// <summary>
        /// SetPassedPerfectly is synchronous, unlike the promise-returning operations that follow.
        /// </summary>
        void SetPassedPerfectly(bool value);

        IPromise<IBackendUpdateAchievementProgressTransaction> ResetMission();
        IPromise<IBackendUpdateAchievementProgressTransaction> CompleteMission();

        /// <summary>
        /// Begin, Fail and Repeat take pass settings whose added items map inventory item ids to
        /// amounts. GetMissionPassTransactionState reports progress between these calls.
        /// </summary>
        IPromise BeginMissionPassTransaction(IBackendMissionPassSettings settings);
        IPromise EndMissionPassTransaction();
        IPromise FailMissionPass(IBackendMissionPassSettings settings);
        IList<BackendItemCount<ICurrency>> GetMissionPassImmediateRewards();
        BackendMissionPassTransactionState GetMissionPassTransactionState();
        int GetZombieDropAmount();
        IPromise OpenNextMissionPassReward();
        IPromise RepeatMissionPass(IBackendMissionPassSettings settings);
        IPromise ResumeMissionPassTransaction();
    }
}
