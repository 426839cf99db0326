using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// Base of the profile models (a player's data in one application; an account may have several profiles).
    /// </summary>
    [Serializable]
    public abstract class AbstractProfile : DictionaryBasedEntity
    {
        /// <summary>
        /// Profile unique ID.
        /// </summary>
        public string id
        {
            get { return this.getValueOrDefault<string>("id"); }
            set { this.setValue("id", value); }
        }

        /// <summary>
        /// Application the profile belongs to.
        /// </summary>
        public string application_id
        {
            get { return this.getValueOrDefault<string>("application_id"); }
            set { this.setValue("application_id", value); }
        }

        /// <summary>
        /// Reads a key-value property of the profile.
        /// </summary>
        public abstract T GetKeyValueProperty<T>(string propertyName);

        /// <summary>
        /// Sets a key-value property of the profile.
        /// </summary>
        public abstract void SetKeyValueProperty<T>(string propertyName, T value);
    }
}
