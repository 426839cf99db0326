using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// A push notification topic profiles subscribe to.
    /// </summary>
    [Serializable]
    public class Topic : DictionaryBasedEntity
    {
        public Topic() { }
    }
}
