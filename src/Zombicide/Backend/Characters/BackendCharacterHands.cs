/*
 * Holds a character's left and right hand slots, both built from the same backend data. It exposes
 * the weapon each slot shows. A change from either slot is re-raised as a single PropertyChanged
 * with an empty name.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Characters
{
    public class BackendCharacterHands : IBackendCharacterHands
    {
        public BackendCharacterHands(ICharacter character, BackendData backendData)
        {
            Character = character;
            Id = BackendId.GetObjectPath(character, "hands");
            // Character must be assigned first, because each slot's constructor reads
            // hands.Character to build its slot label.
            LeftHand = new BackendCharacterHandSlot(this, Hand.Left, backendData);
            RightHand = new BackendCharacterHandSlot(this, Hand.Right, backendData);
            LeftHand.PropertyChanged += OnHandPropertyChanged;
            RightHand.PropertyChanged += OnHandPropertyChanged;
        }

        public string Id { get; private set; }

        public ICharacter Character { get; private set; }

        public BackendCharacterHandSlot LeftHand { get; private set; }

        public BackendCharacterHandSlot RightHand { get; private set; }

        public IWeapon LeftHandWeapon
        {
            get { return LeftHand.Item; }
        }

        public IWeapon RightHandWeapon
        {
            // Null unless the character's stats allow two hands, following the right-hand rule in
            // the slot's Item.
            get { return RightHand.Item; }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnHandPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(string.Empty));
            }
        }

        #endregion

        public override string ToString()
        {
            return string.Format("{{{0}}}", Id);
        }
    }
}
