/*
 * Entity with no typed members; its data lives only in the inherited dictionary.
 */
using System;

namespace Belvinia.Entities
{
    [Serializable]
    public class AppliedState : DictionaryBasedEntity
    {
        public AppliedState() { }
    }
}
