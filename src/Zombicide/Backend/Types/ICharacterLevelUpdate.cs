/*
 * A character level that is also an update; it adds no members.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface ICharacterLevelUpdate :
        ICharacterLevel,
        IUpdate
    {
    }
}
