/*
 * Declares periodic reward queries with a matching set for daily and for hourly rewards: the
 * reward itself, its reset timing, and an integer progress value. Every method requires an error
 * callback.
 */
using System;
using System.Runtime.CompilerServices;

namespace Belvinia.Services
{
  public interface IPeriodicRewardService
  {
    void GetDailyReward(
      Action<Belvinia.Entities.PeriodicReward> callback,
      Action<Exception> errorCallback);

    void GetDailyRewardResetTime(
      Action<Belvinia.Entities.PeriodicRewardResetInfo> callback,
      Action<Exception> errorCallback);

    /// <summary>
    /// Progress arrives as a plain int rather than an entity.
    /// </summary>
    void GetDailyRewardProgress(Action<int> callback, Action<Exception> errorCallback);

    void GetHourlyReward(
      Action<Belvinia.Entities.PeriodicReward> callback,
      Action<Exception> errorCallback);

    void GetHourlyRewardResetTime(
      Action<Belvinia.Entities.PeriodicRewardResetInfo> callback,
      Action<Exception> errorCallback);

    void GetHourlyRewardProgress(Action<int> callback, Action<Exception> errorCallback);
  }
}
