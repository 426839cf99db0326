/*
 * Subscriber entity whose profile_id and push_properties are read and written in the base
 * dictionary under keys of the same names. push_properties is typed as a string-to-string
 * dictionary.
 */
using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{
    [Serializable]
    public class Subscriber : DictionaryBasedEntity
    {
        public Subscriber() { }

        public string profile_id
        {
            get { return this.getValueOrDefault<string>("profile_id"); }
            set { this.setValue("profile_id", value); }
        }

        // Push settings (see PushHelpers), or lists of them to subscribe and unsubscribe.
        public Dictionary<string, string> push_properties
        {
            get { return this.getValueOrDefault<Dictionary<string, string>>("push_properties"); }
            set { this.setValue("push_properties", value); }
        }
    }
}
