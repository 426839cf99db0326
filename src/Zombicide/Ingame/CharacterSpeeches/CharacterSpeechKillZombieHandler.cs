/*
 * When a zombie is destroyed during the player turn, asks the current character for a kills_zombie
 * speech.
 */
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Zombies;

namespace Selrolor.Zombicide.Ingame.CharacterSpeeches
{
    public class CharacterSpeechKillZombieHandler : CharacterSpeechHandler
    {
        #region Constructors

        public CharacterSpeechKillZombieHandler(BoardCharacterSpeechesManager speechesManager, BoardGameController boardController) 
            : base(speechesManager, boardController)
        {
            boardController.OnGameStart += SubscribeEvents;
        }
        
        #endregion
        
        #region Methods

        private void SubscribeEvents()
        {
            boardController.BoardGameSpawnerManager.OnZombieDestroyed += Check;
        }

        private void Check(BoardZombie zombie)
        {
            // Destructions outside the player turn are ignored.
            if (boardController.GameTurn != GameTurn.PlayerTurn)
            {
                return;
            }
            
            if (null == boardController.BoardPlayerTurn.CurrentCharacter)
            {
                return;
            }
            
            // The event does not say who killed the zombie, so the speech goes to whichever
            // character is currently acting.
            speechesManager.TriggerMessage(ConstantsIngameSpeeches.Type.kills_zombie, boardController.BoardPlayerTurn.CurrentCharacter);
        }

        #endregion
    }
}
