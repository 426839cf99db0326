/*
 * After each character action that was a Collect, the collector may speak an objective_collected
 * line and every other character a teammate_objective_collected line.
 */
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Ingame.CharacterSpeeches
{
    public class CharacterSpeechObjectiveCollectedHandler : CharacterSpeechHandler
    {
        public CharacterSpeechObjectiveCollectedHandler(BoardCharacterSpeechesManager speechesManager, BoardGameController boardController) 
            : base(speechesManager, boardController)
        {
            boardController.OnGameStart += SubscribeEvents;
        }
        
        private void SubscribeEvents()
        {
            boardController.BoardPlayerTurn.OnCharacterActionEnd += Check;
        }

        private void Check()
        {
            // LastPerformedAction is read when the action-end event fires, so it reflects the
            // action that just ended.
            if (boardController.BoardPlayerTurn.LastPerformedAction != ActionType.Collect)
            {
                return;
            }
            
            var collectingCharacter = boardController.BoardPlayerTurn.CurrentCharacter;
            var charactersList = boardController.BoardCharacters;
            
            foreach (var character in charactersList)
            {
                // Characters are compared by reference with the current character at action end.
                speechesManager.TriggerMessage(character == collectingCharacter
                    ? ConstantsIngameSpeeches.Type.objective_collected
                    : ConstantsIngameSpeeches.Type.teammate_objective_collected,
                        character);
            }
        }
        
    }
}
