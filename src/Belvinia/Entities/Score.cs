/*
 * Score entry whose profile_id, value and rank properties each read and write the base dictionary,
 * through getValueOrDefault and setValue, under a key of the same name.
 */
using System;

namespace Belvinia.Entities
{
    [Serializable]
    public class Score : DictionaryBasedEntity
    {
        public Score() { }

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

        // Position in the ranking, from 1.
        public int rank
        {
            get { return this.getValueOrDefault<int>("rank"); }
            set { this.setValue("rank", value); }
        }
    }
}
