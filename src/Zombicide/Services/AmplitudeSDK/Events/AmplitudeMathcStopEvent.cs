/*
 * Logs a match-stop event and updates the win or loss counter that matches how the match ended.
 * The switch maps SessionEndReason to an "end_reason" label and to the name of the statistic to
 * raise. Only ObjectiveCompleted counts as a win; every other reason, including any unlisted
 * value, raises "stat_games_lost". The counter is read from local Amplitude storage, raised by
 * one, written back and mirrored as a user property before the event with the match statistics is
 * sent.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Services.AmplitudeSDK.Helpers;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public struct AmplitudeMathcStopEvent
    {
        public string MissionId;
        public string SessionId;
        /// <summary>
        /// Sent unchanged under the "time_active_sec" key, so callers supply it in whole seconds.
        /// </summary>
        public int SessionDuration;
        public AmplitudeMathcStopReason SessionEndReason;
        public string CharactersLevelsJson;
        public int FoodCollected;
        public int FoodReward;
        public int WeaponsFoundCount;
        public int CharacterDownCount;
        public int TurnCount;
        
        public void LogEvent()
        {
            string reason;
            string gameResultStatistics;

            // Any value not listed falls to the default branch and is labelled "defeat".
            switch (SessionEndReason)
            {
                case AmplitudeMathcStopReason.ObjectiveFailed:
                    reason = "objective_failed";
                    gameResultStatistics = "stat_games_lost";
                    break;

                case AmplitudeMathcStopReason.AllSurvivorsDown:
                    reason = "all_survivors_down";
                    gameResultStatistics = "stat_games_lost";
                    break;

                case AmplitudeMathcStopReason.ObjectiveCompleted:
                    reason = "all_objectives_completed";
                    gameResultStatistics = "stat_games_won";
                    break;

                case AmplitudeMathcStopReason.Resign:
                    reason = "resign";
                    gameResultStatistics = "stat_games_lost";
                    break;

                default:
                    reason = "defeat";
                    gameResultStatistics = "stat_games_lost";
                    break;
            }

            // The player result is derived separately from the reason label; for example, Resign
            // gives end_reason "resign" but player_result "defeat".
            string playerResult = SessionEndReason == AmplitudeMathcStopReason.ObjectiveCompleted ? "victory" : "defeat";

            bool isTutorial = AmplitudeTutorialHelper.IsTutorialMission(MissionId);

            // The key read here is the one chosen by the switch, so exactly one of the won or lost
            // counters moves per call. For example, a first win finds no "stat_games_won" value
            // and stores 1.
            int gamePlayed = 1 + (BackendHelpers.GetIntSafely(AmplitudeManager.Storage.Properties, gameResultStatistics) ?? 0);
            AmplitudeManager.Storage.UpdateProperties(new Dictionary<string, object>
            {
                { gameResultStatistics, gamePlayed }
            });
            AmplitudeManager.SetUserProperties(new Dictionary<string, object>
            {
                { gameResultStatistics, gamePlayed }
            });

            // A null session or mission id becomes "not_applicable"; "is_online" and "mode" are
            // fixed constants, and the count fields are passed through unchecked.
            var eventProperties = new Dictionary<string, object>
            {
                { "match_session_id", SessionId ?? "not_applicable" },
                { "map_id", MissionId ?? "not_applicable" },
                { "time_active_sec", SessionDuration },
                { "end_reason", reason },
                { "player_result", playerResult },
                { "is_online", false },
                { "is_tutorial", isTutorial },
                { "mode", "story" },
                { "survivor_level_list", CharactersLevelsJson},
                { "mission_food_collected", FoodCollected },
                { "mission_food_reward", FoodReward },
                { "weapons_found_count", WeaponsFoundCount },
                { "character_down_count", CharacterDownCount },
                { "turn_count", TurnCount },
            };
            AmplitudeManager.LogEvent("MATCH_STOP", eventProperties);
        }
    }
}
