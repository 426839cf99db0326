/*
 * Watches every zombie's barricade attacks, existing and later spawned, and when a barricade is
 * destroyed each character may speak a zombie_break_barricade line.
 */
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.BoardTokens;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.Zombies;

namespace Selrolor.Zombicide.Ingame.CharacterSpeeches
{
    public class CharacterSpeechZombieBreakBarricadeHandler : CharacterSpeechHandler
    {
        public CharacterSpeechZombieBreakBarricadeHandler(BoardCharacterSpeechesManager speechesManager, BoardGameController boardController) 
            : base(speechesManager, boardController)
        {
            boardController.OnGameStart += SubscribeEvents;
        }
        
        private void SubscribeEvents()
        {
            var mapZombies = boardController.BoardInfoHolder.AllMapZombies;
            
            foreach (var zombie in mapZombies)
            {
                SubscribeZombie(zombie);
            }
            
            // Zombies spawned after game start are subscribed when created.
            boardController.BoardGameSpawnerManager.OnZombieCreated += SubscribeZombie;
        }
        
        private void SubscribeZombie(BoardZombie zombie)
        {
            if (null == zombie)
            {
                return;
            }
            
            zombie.OnAttackBarricadePerformed += Check;
        }
        
        private void Check(BoardZombie zombie, BoardToken token)
        {
            // Tokens of any other kind are ignored.
            var barricade = token as BoardBarricadeToken;
            if (null == barricade)
            {
                return;
            }
            
            // A barricade that survives the attack gives no speech; only its destruction does.
            if (barricade.IsAlife())
            {
                return;
            }
            
            // Every character rolls separately, limited by the manager's locks.
            var charactersList = boardController.BoardCharacters;
            foreach (var character in charactersList)
            {
                speechesManager.TriggerMessage(ConstantsIngameSpeeches.Type.zombie_break_barricade, character);
            }
        }
    }
    
}
