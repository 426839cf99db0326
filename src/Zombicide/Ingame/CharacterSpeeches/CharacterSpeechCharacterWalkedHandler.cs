/*
 * Counts single-zone moves per character from game start and, from the fifth move on, asks the
 * manager for a character_walked speech after each further move.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide.Ingame.CharacterSpeeches
{
    public class CharacterSpeechCharacterWalkedHandler : CharacterSpeechHandler
    {
        private const int WALKING_ZONES_LIMIT = 5;
        
        /// <summary>
        /// Move count per character; the shown code never resets it.
        /// </summary>
        private Dictionary<BoardCharacter, int> walkedZones;

        public CharacterSpeechCharacterWalkedHandler(BoardCharacterSpeechesManager speechesManager, BoardGameController boardController) 
            : base(speechesManager, boardController)
        {
            boardController.OnGameStart += SubscribeEvents;
        }
        
        private void SubscribeEvents()
        {
            // Only characters present at game start get an entry, so a move by any other character
            // would fail the lookup below.
            walkedZones = new Dictionary<BoardCharacter, int>();
            foreach (var character in boardController.BoardCharacters)
            {
                walkedZones.Add(character, 0);
            }
            
            boardController.BoardPlayerTurn.ActionsEvents.OnSingleMovePerformed += Check;
        }

        private void Check(BoardCharacter character, BoardZone startignZone, BoardZone endZone)
        {
            if (null == character)
            {
                return;
            }
            
            ++walkedZones[character];
            
            // Moves 1 to 4 return here; moves 5, 6 and later all reach the trigger, which still
            // applies its own chance and locks.
            if (walkedZones[character] < WALKING_ZONES_LIMIT)
            {
                return;
            }
            
            speechesManager.TriggerMessage(ConstantsIngameSpeeches.Type.character_walked, character);
        }
    }
    
}
