/*
 * Turns door-opening attempts into speeches: the acting character gets a success or fail line, and
 * on success every other character may comment on the opened door.
 */
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.BoardTokens;
using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide.Ingame.CharacterSpeeches
{
    public class CharacterSpeechDoorOpenHandler : CharacterSpeechHandler
    {
        #region Constructors

        public CharacterSpeechDoorOpenHandler(BoardCharacterSpeechesManager speechesManager, BoardGameController boardController) 
            : base(speechesManager, boardController)
        {
            boardController.OnGameStart += SubscribeEvents;
        }
        
        #endregion
        
        #region Methods

        private void SubscribeEvents()
        {
            boardController.BoardPlayerTurn.ActionsEvents.OnSingleOpeningPerformed += Check;
        }

        private void Check(BoardCharacter currentCharacter, BoardToken openToken, bool success)
        {
            // Both the actor and the token must be present before anything else is checked.
            if (null == currentCharacter || null == openToken)
            {
                return;
            }

            // Openings of tokens other than doors produce no speech.
            if (!(openToken is BoardDoorToken))
            {
                return;
            }
            
            var charactersList = boardController.BoardCharacters;
            foreach (var character in charactersList)
            {
                // Compared by reference against the characters list, so the actor only gets the
                // success or fail line.
                if (character == currentCharacter)
                {
                    speechesManager.TriggerMessage(success
                        ? ConstantsIngameSpeeches.Type.open_the_door_success
                        : ConstantsIngameSpeeches.Type.open_the_door_fail,
                        character);
                }
                else if (success)
                {
                    // Teammates only react to successful openings; a failed attempt gives them
                    // nothing.
                    speechesManager.TriggerMessage(ConstantsIngameSpeeches.Type.another_character_open_doors, character);
                }
            }
        }

        #endregion
    }
}
