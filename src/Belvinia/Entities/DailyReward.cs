using System;

namespace Belvinia.Entities
{
    // Reply of the daily_reward endpoint.
    [Serializable]
    public class DailyReward : PeriodicReward
    {
    }
}
