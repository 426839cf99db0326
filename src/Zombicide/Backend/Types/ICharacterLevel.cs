namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// A level of a character with its stats.
    /// </summary>
    public interface ICharacterLevel :
        ILevel<ICharacterLevelStats>,
        IEntity
    {
    }
}
