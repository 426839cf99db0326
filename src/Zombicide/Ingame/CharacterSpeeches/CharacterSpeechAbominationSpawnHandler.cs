/*
 * Asks every character for an abomination_spawns speech whenever the spawner creates an
 * ABOMINATION or ABOMB zombie.
 */
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Zombies;

namespace Selrolor.Zombicide.Ingame.CharacterSpeeches
{
    public class CharacterSpeechAbominationSpawnHandler : CharacterSpeechHandler
    {
        #region Constructors

        public CharacterSpeechAbominationSpawnHandler(BoardCharacterSpeechesManager speechesManager, BoardGameController boardController) 
            : base(speechesManager, boardController)
        {
            // Subscribing waits for game start because the spawner manager is read from the board
            // controller only then.
            boardController.OnGameStart += SubscribeEvents;
        }

        #endregion
        
        #region Methods

        private void SubscribeEvents()
        {
            boardController.BoardGameSpawnerManager.OnZombieCreated += Check;
        }

        private void Check(BoardZombie zombie)
        {
            // All other zombie types are ignored.
            if (zombie.ZombieType != ZombieType.ABOMINATION && zombie.ZombieType != ZombieType.ABOMB)
            {
                return;
            }
            
            // Each character rolls on its own, so several may react, limited by the manager's zone
            // lock.
            var charactersList = boardController.BoardCharacters;
            foreach (var character in charactersList)
            {
                speechesManager.TriggerMessage(ConstantsIngameSpeeches.Type.abomination_spawns, character);
            }
        }

        #endregion
    }
    
}
