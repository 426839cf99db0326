using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// An application state recorded by the server (see <see cref="Services.ApplicationStatesService"/>).
    /// </summary>
    [Serializable]
    public class State : DictionaryBasedEntity
    {
        public State() { }
    }
}
