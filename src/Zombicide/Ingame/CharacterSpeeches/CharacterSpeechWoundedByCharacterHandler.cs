/*
 * Treats a hit on a living character during the player turn, on anyone other than the acting
 * character, as teammate damage and asks the hit character for a wounded_by_teammate line.
 */
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Ingame.CharacterSpeeches
{
    public class CharacterSpeechWoundedByCharacterHandler : CharacterSpeechHandler
    {
        public CharacterSpeechWoundedByCharacterHandler(BoardCharacterSpeechesManager speechesManager, BoardGameController boardController) 
            : base(speechesManager, boardController)
        {
            boardController.OnGameStart += SubscribeEvents;
        }
        
        private void SubscribeEvents()
        {
            var charactersList = boardController.BoardCharacters;
            foreach (var character in charactersList)
            {
                // Only characters present at game start are subscribed.
                character.Health.OnGotHit += Check;
            }
        }
        
        private void Check(IBoardCharacter character, int hitValue)
        {
            if (character.Health.IsDead)
            {
                return;
            }
            
            // Hits in other turns are not treated as coming from a teammate.
            if (boardController.GameTurn != GameTurn.PlayerTurn)
            {
                return;
            }
            
            // A hit on the acting character itself gives no speech.
            if (character as BoardCharacter == boardController.BoardPlayerTurn.CurrentCharacter)
            {
                return;
            }
            
            speechesManager.TriggerMessage(ConstantsIngameSpeeches.Type.wounded_by_teammate, character as BoardCharacter);
        }

    }
    
}
