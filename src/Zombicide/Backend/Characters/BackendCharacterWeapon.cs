/*
 * Binds a weapon to the character holding it and the hand it is in. Id, Level and StaticInfo pass
 * straight through to the wrapped weapon.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Characters
{
    public class BackendCharacterWeapon : ICharacterWeapon
    {
        public BackendCharacterWeapon(IWeapon weapon, ICharacter character, Hand hand)
        {
            Weapon = weapon;
            Character = character;
            Hand = hand;
        }

        public ICharacter Character { get; private set; }

        public Hand Hand { get; private set; }

        public IWeapon Weapon { get; private set; }

        /// <summary>
        /// These pass-through getters throw if the wrapper was built with a null weapon.
        /// </summary>
        public string Id
        {
            get { return Weapon.Id; }
        }

        public IWeaponLevel Level
        {
            get { return Weapon.Level; }
        }

        public IWeaponStaticInfo StaticInfo
        {
            get { return Weapon.StaticInfo; }
        }

        public override string ToString()
        {
            // Example: weapon "w1" in the left hand prints as "{w1|Left}".
            return string.Format("{{{0}|{1}}}", Id, Hand);
        }
    }
}
