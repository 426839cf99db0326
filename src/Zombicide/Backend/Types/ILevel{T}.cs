/*
 * A numbered level carrying typed statistics, constrained to ILevelStats implementations.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface ILevel<T> : ILevel
        where T : ILevelStats
    {
        T Stats { get; }
    }
}
