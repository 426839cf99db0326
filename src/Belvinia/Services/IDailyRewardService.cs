/*
 * Fetches a DailyReward; unlike the other services, its error callback has no default.
 */
using Belvinia.Entities;
using System;

namespace Belvinia.Services
{
    public interface IDailyRewardService : IService, ICommunicationModule
    {
        void GetDailyReward(Action<DailyReward> callback, Action<Exception> errorCallback);
    }
}
