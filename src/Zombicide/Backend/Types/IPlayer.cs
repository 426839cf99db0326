/*
 * A player described only by a read-only name.
 */
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface IPlayer
    {
        string Name { get; }
    }
}
