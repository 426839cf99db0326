/*
 * Application state entity that declares no fields beyond its dictionary-based base.
 */
using System;

namespace Belvinia.Entities
{
    [Serializable]
    public class State : DictionaryBasedEntity
    {
        public State() { }
    }
}
