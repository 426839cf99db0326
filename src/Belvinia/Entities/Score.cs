using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// A profile's score on a leaderboard or in a league, with its rank.
    /// </summary>
    [Serializable]
    public class Score : DictionaryBasedEntity
    {
        public Score() { }

        /// <summary>
        /// Profile the score belongs to.
        /// </summary>
        public string profile_id
        {
            get { return this.getValueOrDefault<string>("profile_id"); }
            set { this.setValue("profile_id", value); }
        }

        /// <summary>
        /// Score value.
        /// </summary>
        public int value
        {
            get { return this.getValueOrDefault<int>("value"); }
            set { this.setValue("value", value); }
        }

        /// <summary>
        /// Position in the ranking, from 1.
        /// </summary>
        public int rank
        {
            get { return this.getValueOrDefault<int>("rank"); }
            set { this.setValue("rank", value); }
        }
    }
}
