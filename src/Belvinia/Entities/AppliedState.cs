using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// The data of an action applied to the application state; the server records it as a <see cref="State"/>.
    /// </summary>
    [Serializable]
    public class AppliedState : DictionaryBasedEntity
    {
        public AppliedState() { }
    }
}
