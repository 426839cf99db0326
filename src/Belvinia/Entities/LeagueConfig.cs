using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// One league of a <see cref="LeaguesConfiguration"/> (its name, rating range and rewards).
    /// </summary>
    [Serializable]
    public class LeagueConfig : DictionaryBasedEntity
    {
        public LeagueConfig() { }
    }
}
