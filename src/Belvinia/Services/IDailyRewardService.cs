using Belvinia.Entities;
using System;

namespace Belvinia.Services
{
    /// <summary>
    /// The daily reward of the current profile (see <see cref="DailyRewardService"/>).
    /// </summary>
    public interface IDailyRewardService : IService, ICommunicationModule
    {
        void GetDailyReward(Action<DailyReward> callback, Action<Exception> errorCallback);
    }
}
