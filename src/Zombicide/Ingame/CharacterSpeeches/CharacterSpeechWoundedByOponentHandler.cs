/*
 * Subscribes to the attack events of every zombie on the map at game start and of each later
 * spawn, and asks an attacked character for a wounded_by_opponent line.
 */
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Zombies;

namespace Selrolor.Zombicide.Ingame.CharacterSpeeches
{
    public class CharacterSpeechWoundedByOponentHandler : CharacterSpeechHandler
    {
        #region Constructors

        public CharacterSpeechWoundedByOponentHandler(BoardCharacterSpeechesManager speechesManager, BoardGameController boardController) 
            : base(speechesManager, boardController)
        {
            boardController.OnGameStart += SubscribeEvents;
        }
        
        #endregion
        
        #region Methods
        
        private void SubscribeEvents()
        {
            var mapZombies = boardController.BoardInfoHolder.AllMapZombies;
            
            foreach (var zombie in mapZombies)
            {
                SubscribeZombie(zombie);
            }
            
            // Later spawns get the same subscription, so zombies created mid-game are covered too.
            boardController.BoardGameSpawnerManager.OnZombieCreated += SubscribeZombie;
        }

        private void SubscribeZombie(BoardZombie zombie)
        {
            // A null zombie from the spawner event is skipped.
            if (null == zombie)
            {
                return;
            }
            
            zombie.OnAttackPerformed += Check;
        }
        
        private void Check(BoardZombie zombie, Selrolor.Zombicide.Ingame.BoardActors.BoardActor actor)
        {
            // Attacks on actors that are not BoardCharacter produce nothing.
            if (actor is BoardCharacter)
            {
                speechesManager.TriggerMessage(ConstantsIngameSpeeches.Type.wounded_by_opponent, actor as BoardCharacter);
            }
        }
        
        #endregion
    }
    
}
