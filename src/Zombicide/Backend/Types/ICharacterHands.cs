/*
 * The weapons held in a character's left and right hands.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface ICharacterHands
    {
        IWeapon LeftHandWeapon { get; }
        IWeapon RightHandWeapon { get; }
    }
}
