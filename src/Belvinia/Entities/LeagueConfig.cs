/*
 * League configuration entity that adds nothing to its dictionary-based base class.
 */
using System;

namespace Belvinia.Entities
{
    [Serializable]
    public class LeagueConfig : DictionaryBasedEntity
    {
        public LeagueConfig() { }
    }
}
