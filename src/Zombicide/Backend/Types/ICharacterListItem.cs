/*
 * An identified list entry that holds a character and a characters bundle.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface ICharacterListItem :
        IId
    {
        ICharacter Character { get; }
        ICharactersBundle CharactersBundle { get; }
    }
}
