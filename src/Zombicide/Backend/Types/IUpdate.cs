namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// One update (level, rank, ...) of an <see cref="IUpdatable{T}"/>: it is bought to be reached.
    /// </summary>
    public interface IUpdate :
        IBuyable
    {
    }
}
