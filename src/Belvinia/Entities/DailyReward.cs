using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// The daily reward a profile claimed (the reply of the daily_reward endpoint).
    /// </summary>
    [Serializable]
    public class DailyReward : PeriodicReward
    {
    }
}
