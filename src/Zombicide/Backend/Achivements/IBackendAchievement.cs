/*
 * Declares an achievement entity that is rewardable and identifiable. It exposes its type, group,
 * main value and two relation IDs, and reads its state synchronously. Claiming and progress
 * updates return promises of a progress transaction.
 */
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using RSG;
using System;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Achivements
{
    public interface IBackendAchievement : IRewardable, IEntity
    {
        string FirstRelationID { get; }
        string Group { get; }
        int MainValue { get; }
        string SecondtRelationID { get; }
        ConstantsAchievements.Type Type { get; }

        BackendInventoryAchievementState GetAchievementState();

        IPromise<IBackendUpdateAchievementProgressTransaction> ClaimAchievementReward();
        /// <summary>
        /// Takes the progress as an int and resolves with the same transaction type as
        /// ClaimAchievementReward.
        /// </summary>
        IPromise<IBackendUpdateAchievementProgressTransaction> UpdateAchievementProgress(int progress);
    }
}
