/*
 * Holds either a single character or a character bundle as one list entry. Each constructor sets
 * only its own property. Id prefers the character's id, falls back to the bundle's, and is null
 * when neither is set.
 */
using Selrolor.Zombicide.Backend.Types;

namespace GameAssets.Scripts.Backend.Characters
{
    public class CharacterListItem : ICharacterListItem
    {
        public CharacterListItem(ICharacter character)
        {
            this.Character = character;
        }

        public CharacterListItem(ICharactersBundle charactersBundle)
        {
            this.CharactersBundle = charactersBundle;
        }

        public ICharacter Character { get; private set; }

        public ICharactersBundle CharactersBundle { get; private set; }

        public string Id
        {
            get
            {
                if (this.Character != null)
                {
                    return this.Character.Id;
                }

                // Null only when the item was built with a null character or bundle.
                return this.CharactersBundle != null ? this.CharactersBundle.Id : null;
            }
        }
    }
}
