using System.Collections.Generic;

namespace Belvinia.Entities
{
    /// <summary>
    /// A resource that adds items to the inventory when it is bought.
    /// </summary>
    public interface IAddedValueContainer
    {
        List<AddedValue> AddedValues { get; }
    }
}
