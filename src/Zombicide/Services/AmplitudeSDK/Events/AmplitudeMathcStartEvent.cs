/*
 * Logs a match-start analytics event built from the mission id, the match session id and the
 * survivor level list. For a new match (not a resumed one), it first raises the persisted
 * "stat_games_played" counter by one and records the last map played. It writes these values both
 * to local Amplitude storage and as user properties, so the next read starts from the updated
 * count.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Services.AmplitudeSDK.Helpers;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public struct AmplitudeMathcStartEvent
    {
        public bool IsResumed;
        public string MissionId;
        public string SessionId;
        public string CharactersLevelsJson;

        public void LogEvent()
        {
            string launchMethod = IsResumed ? "resume" : "create";
            // Resumed matches skip the counter, so resuming a match does not count as another game
            // played.
            if (!IsResumed)
            {
                string map = MissionId ?? "not_applicable";
                // A missing stored value counts as 0, so the first match stores 1, and a stored 4
                // becomes 5. A null MissionId is recorded as "not_applicable".
                int matches_played = 1 + (BackendHelpers.GetIntSafely(AmplitudeManager.Storage.Properties, "stat_games_played") ?? 0);
                AmplitudeManager.Storage.UpdateProperties(new Dictionary<string, object>
                {
                    { "stat_games_played", matches_played },
                    { "stat_last_map_played", map }
                });
                AmplitudeManager.SetUserProperties(new Dictionary<string, object>
                {
                    { "stat_games_played", matches_played },
                    { "stat_last_map_played", map }
                });
            }

            bool isTutorial = AmplitudeTutorialHelper.IsTutorialMission(MissionId);

            var eventProperties = new Dictionary<string, object>
            {
                { "match_session_id", SessionId ?? "not_applicable" },
                { "map_id", MissionId ?? "not_applicable" },
                { "launch_method", launchMethod },
                { "is_online", false },
                { "is_tutorial", isTutorial },
                { "mode", "story" },
                { "survivor_level_list", CharactersLevelsJson }
            };
            AmplitudeManager.LogEvent("MATCH_START", eventProperties);
        }
    }
}
