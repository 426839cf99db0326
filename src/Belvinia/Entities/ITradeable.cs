/*
 * Contract for entities that expose a list of Price entries.
 */
using System.Collections.Generic;

namespace Belvinia.Entities
{
    public interface ITradeable
    {
        List<Price> Prices { get; }
    }
}
