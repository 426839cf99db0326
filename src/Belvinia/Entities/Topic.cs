/*
 * Topic entity that adds no fields to its dictionary-based base class.
 */
using System;

namespace Belvinia.Entities
{
    [Serializable]
    public class Topic : DictionaryBasedEntity
    {
        public Topic() { }
    }
}
