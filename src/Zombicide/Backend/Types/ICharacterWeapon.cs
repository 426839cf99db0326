/*
 * A weapon bound to a specific character and hand.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface ICharacterWeapon :
        IWeapon,
        IId
    {
        ICharacter Character { get; }
        Hand Hand { get; }
        IWeapon Weapon { get; }
    }
}
