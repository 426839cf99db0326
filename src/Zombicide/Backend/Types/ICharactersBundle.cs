/*
 * A bundle pairing two characters, each with its own currency string, plus an IAP id.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface ICharactersBundle :
        IEntity,
        IId,
        IProperties
    {
        ICharacter FirstCharacter { get; }
        ICharacter SecondCharacter { get; }
        string FirstCharacterCurrency { get; }
        string SecondCharacterCurrency { get; }
        string IapId { get; }
    }
}
