/*
 * At the start of every player turn, if the current mission goal is reach_exit, each character may
 * speak a reach_exit_goal line.
 */
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Missions;

namespace Selrolor.Zombicide.Ingame.CharacterSpeeches
{
    public class CharacterSpeechReachExitGoalHandler : CharacterSpeechHandler
    {
        public CharacterSpeechReachExitGoalHandler(BoardCharacterSpeechesManager speechesManager, BoardGameController boardController) 
            : base(speechesManager, boardController)
        {
            boardController.OnGameStart += SubscribeEvents;
        }
        
        private void SubscribeEvents()
        {
            // Runs each player turn, so the chance to speak comes back every turn for as long as
            // the goal stays reach_exit.
            boardController.OnPlayerTurnStart += Check;
        }

        private void Check()
        {
            IMissionGoal currentGoal = boardController.MissionManager.CurrentGoal;
            if (currentGoal == null)
            {
                return;
            }
            
            // Any other goal type gives no speech.
            if (currentGoal.GoalType != MissionGoalType.reach_exit)
            {
                return;
            }
            
            var charactersList = boardController.BoardCharacters;
            foreach (var character in charactersList)
            {
                speechesManager.TriggerMessage(ConstantsIngameSpeeches.Type.reach_exit_goal, character);
            }
        }
        
    }
    
}
