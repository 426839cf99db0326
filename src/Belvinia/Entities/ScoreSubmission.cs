/*
 * Score to submit for an application and a profile, with leaderboard_id as a further key. Each
 * property is kept in the base dictionary under a key spelled exactly like the property. It is
 * read through getValueOrDefault and written through setValue.
 */
using System;

namespace Belvinia.Entities
{
    [Serializable]
    public class ScoreSubmission : DictionaryBasedEntity
    {
        public ScoreSubmission() { }

        public string application_id
        {
            get { return this.getValueOrDefault<string>("application_id"); }
            set { this.setValue("application_id", value); }
        }

        // None for leagues.
        public string leaderboard_id
        {
            get { return this.getValueOrDefault<string>("leaderboard_id"); }
            set { this.setValue("leaderboard_id", value); }
        }

        public string profile_id
        {
            get { return this.getValueOrDefault<string>("profile_id"); }
            set { this.setValue("profile_id", value); }
        }

        public int value
        {
            get { return this.getValueOrDefault<int>("value"); }
            set { this.setValue("value", value); }
        }
    }
}
