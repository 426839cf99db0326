namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// A character level as an update: bought to reach it.
    /// </summary>
    public interface ICharacterLevelUpdate :
        ICharacterLevel,
        IUpdate
    {
    }
}
