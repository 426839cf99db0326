using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// Items (or currency) a package, a reward or an achievement adds to the inventory.
    /// </summary>
    [Serializable]
    public class AddedValue : DictionaryBasedEntity
    {
        public AddedValue() { }
    }
}
