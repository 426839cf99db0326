using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.Characters;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// A character card that stores the character it shows and hands that character to its
    /// installer, refreshing the installer each time Init is called.
    /// </summary>
    public class UICharacterCard : MonoBehaviour
    {
        [SerializeField]
        private _UICharacterInstaller _characterInstller;

        public ICharacter AssignedCharacter { get; private set; }

        public void Init(ICharacter assignedCharacter)
        {
            // Calling Init again switches the card to another character.
            this.AssignedCharacter = assignedCharacter;
            this._characterInstller.Character = this.AssignedCharacter;
            this._characterInstller.Refresh();
        }
    }
}
