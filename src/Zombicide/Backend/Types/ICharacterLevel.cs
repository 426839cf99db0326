/*
 * A character level with character level stats, joined to the entity contract.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface ICharacterLevel :
        ILevel<ICharacterLevelStats>,
        IEntity
    {
    }
}
