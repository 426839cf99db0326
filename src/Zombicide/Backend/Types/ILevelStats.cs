namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// Stats a level gives (<see cref="ILevel{T}.Stats"/>).
    /// </summary>
    public interface ILevelStats
    {
    }
}
