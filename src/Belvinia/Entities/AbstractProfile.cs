/*
 * Base of profile entities: id and application_id are entries of the entity's dictionary, and
 * subclasses define how key-value properties are read and written.
 */
using System;

namespace Belvinia.Entities
{
    [Serializable]
    public abstract class AbstractProfile : DictionaryBasedEntity
    {
        public string id
        {
            get { return this.getValueOrDefault<string>("id"); }
            set { this.setValue("id", value); }
        }

        public string application_id
        {
            get { return this.getValueOrDefault<string>("application_id"); }
            set { this.setValue("application_id", value); }
        }

        public abstract T GetKeyValueProperty<T>(string propertyName);

        public abstract void SetKeyValueProperty<T>(string propertyName, T value);
    }
}
