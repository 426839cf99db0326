/*
 * On each hit that leaves a character alive at or below 30 percent of initial health, the wounded
 * one may speak a low-hp line and every teammate a teammate version.
 */
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Ingame.CharacterSpeeches
{
    public class CharacterSpeechWoundedAndLowHpHandler : CharacterSpeechHandler
    {
        /// <summary>
        /// Fraction of initial health at or below which a hit counts as leaving the character low.
        /// </summary>
        private const float LOW_HP_PERCENT = 0.3f;
        
        public CharacterSpeechWoundedAndLowHpHandler(BoardCharacterSpeechesManager speechesManager, BoardGameController boardController) 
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

        private void Check(IBoardCharacter currentCharacter, int hitValue)
        {
            if (currentCharacter.Health.IsDead)
            {
                return;
            }

            // Both values are cast so the division is not an integer division; with initial 10 and
            // current 3, 0.3 triggers, while 4 gives 0.4 and returns.
            float hpPercent = (float) currentCharacter.Health.BoardHealth / (float) currentCharacter.Health.InitialHealth;
            if (!(hpPercent <= LOW_HP_PERCENT))
            {
                return;
            }
            
            var charactersList = boardController.BoardCharacters;
            foreach (var character in charactersList)
            {
                // The interface is cast to BoardCharacter so it can be compared with entries of
                // the characters list.
                speechesManager.TriggerMessage(character == currentCharacter as BoardCharacter
                    ? ConstantsIngameSpeeches.Type.wounded_and_low_hp
                    : ConstantsIngameSpeeches.Type.teammate_wounded_and_low_hp,
                    character);
            }
        }
    }
    
}
