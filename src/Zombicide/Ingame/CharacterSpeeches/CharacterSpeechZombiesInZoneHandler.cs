/*
 * Asks for an in_zone_with_zombies speech when a zone holding characters has at least three
 * zombies. The check runs at two points: after each character action that was a Move, and after
 * each zombie move. Zombies on the map at game start and those spawned later are both subscribed.
 */
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.Zombies;

namespace Selrolor.Zombicide.Ingame.CharacterSpeeches
{
    public class CharacterSpeechZombiesInZoneHandler : CharacterSpeechHandler
    {
        /// <summary>
        /// Minimum zombies in a zone for the speech; 3 triggers, 2 does not.
        /// </summary>
        private const int ZOMBIES_IN_ZONE_VALUE = 3;
        
        public CharacterSpeechZombiesInZoneHandler(BoardCharacterSpeechesManager speechesManager, BoardGameController boardController) 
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
            
            boardController.BoardGameSpawnerManager.OnZombieCreated += SubscribeZombie;
            // The parameterless Check overload handles character actions, the zombie overload
            // below handles zombie moves.
            boardController.BoardPlayerTurn.OnCharacterActionEnd += Check;
        }
        
        private void SubscribeZombie(BoardZombie zombie)
        {
            if (null == zombie)
            {
                return;
            }
            
            zombie.OnMovePerformed += Check;
        }
        
        private void Check()
        {
            // Only a completed Move action checks the character's new zone.
            if (boardController.BoardPlayerTurn.LastPerformedAction != ActionType.Move)
            {
                return;
            }

            var character = boardController.BoardPlayerTurn.CurrentCharacter;
            // With no current character the count is 0, which is below the threshold, so
            // TryTriggerMessage returns at once.
            int count = character != null ? character.GetZone().GetZoneZombies().Count : 0;
            TryTriggerMessage(count, character);
        }
        
        private void Check(BoardZombie zombie)
        {
            if (null == zombie)
            {
                return;
            }
            
            BoardZone zone = zombie.GetZone();
            int characterCount = zone.GetZoneCharacters().Count;
            // A zone with no characters has no one to speak.
            if (characterCount <= 0)
            {
                return;
            }
            
            int zombiesCount = zone.GetZoneZombies().Count;

            // Every character in the zone gets its own attempt with the same zombie count.
            foreach (var character in zone.GetZoneCharacters())
            {
                TryTriggerMessage(zombiesCount, character);
            }
        }
        
        /// <summary>
        /// Both Check overloads go through this threshold check before calling the manager.
        /// </summary>
        private void TryTriggerMessage(int zombiesInZone, BoardCharacter character)
        {
            if (zombiesInZone < ZOMBIES_IN_ZONE_VALUE)
            {
                return;
            }

            speechesManager.TriggerMessage(ConstantsIngameSpeeches.Type.in_zone_with_zombies, character);
        }
        
    }
    
}
