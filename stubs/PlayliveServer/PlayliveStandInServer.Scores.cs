// Stand-in for the Playlive REST server (for the Belvinia client): leaderboards and their
// ranked scores (friends' scores through a relation, profile fields joined), and leagues that profiles enter by their
// rating property (LeaguesConfiguration resource).
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PlayliveServer.StandIn
{
    public sealed partial class PlayliveStandInServer
    {
        readonly List<JObject> leaderboards = new List<JObject>();
        // best (or last, when worse scores are accepted) score of each profile on each leaderboard
        readonly List<JObject> scores = new List<JObject>();
        // "league" names the league a profile plays in
        readonly List<JObject> leagueScores = new List<JObject>();

        void AddScoreRoutes()
        {
            Route("GET", "leaderboards/{app}", call => Reply.Json(new JArray(Select(leaderboards.Where(b => (string)b["application_id"] == call["app"]), call))));
            Route("GET", "leaderboards/{app}/{id}", call => Reply.Json(new JArray(Select(leaderboards.Where(b => (string)b["id"] == call["id"]), call))));

            Route("POST", "scores", SubmitScore);
            Route("GET", "scores/{app}/{board}/count", call => Reply.Text(Ranked(Leaderboard(call["board"])).Count.ToString()));
            Route("GET", "scores/{app}/{board}", GetScores);
            Route("GET", "scores/{app}/{board}/{profile}", call => Reply.Json(new JArray(
                Ranked(Leaderboard(call["board"])).Where(s => (string)s["profile_id"] == call["profile"]).Select(s => Joined(s, call)))));
            Route("DELETE", "scores/{app}/{board}/{profile}", DeleteScore);

            Route("POST", "leagues", SubmitLeagueScore);
            Route("GET", "leagues/{app}/{profile}", call => Reply.Json(new JArray(LeagueRanking(call["profile"]).Select(s => Joined(s, call)))));
            Route("GET", "leagues/{app}/{profile}/players_league", GetPlayersLeague);
        }

        JObject Leaderboard(string id)
        {
            var board = leaderboards.FirstOrDefault(b => (string)b["id"] == id);
            if (board == null) throw ServerError.NotFound("leaderboard", "No leaderboard " + id);
            return board;
        }

        // ascending boards: low first; earlier first on ties; "rank" from 1
        static List<JObject> Rank(IEnumerable<JObject> entries, bool ascending)
        {
            var ordered = (ascending ? entries.OrderBy(s => (long)s["value"]) : entries.OrderByDescending(s => (long)s["value"]))
                .ThenBy(s => (string)s["created"]).ToList();
            for (int i = 0; i < ordered.Count; i++) ordered[i]["rank"] = i + 1;
            return ordered;
        }

        List<JObject> Ranked(JObject board, IEnumerable<JObject> entries = null)
        {
            return Rank(entries ?? scores.Where(s => (string)s["leaderboard_id"] == (string)board["id"]), (bool)board["is_order_ascending"]);
        }

        // with join.profiles, the profile's fields listed there (paths in the profile, "profile." and "data." prefixes ignored;
        // all fields when none is listed)
        JObject Joined(JObject score, ServerCall call)
        {
            var copy = (JObject)score.DeepClone();
            string join = call.QueryValue("join.profiles");
            if (join == null) return copy;
            var profile = profiles.FirstOrDefault(p => (string)p["id"] == (string)score["profile_id"]);
            if (profile == null) return copy;
            var fields = join.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length == 0)
            {
                copy["profile"] = profile.DeepClone();
                return copy;
            }
            var joined = new JObject { ["id"] = profile["id"] };
            foreach (var field in fields)
            {
                string path = field.StartsWith("profile.") ? field.Substring(8) : field;
                path = path.StartsWith("data.") ? path.Substring(5) : path;
                var value = profile.SelectToken(path);
                if (value == null) continue;
                var parts = path.Split('.');
                JObject target = joined;
                for (int i = 0; i < parts.Length - 1; i++) target = (JObject)(target[parts[i]] ?? (target[parts[i]] = new JObject()));
                target[parts[parts.Length - 1]] = value.DeepClone();
            }
            copy["profile"] = joined;
            return copy;
        }

        // body {"leaderboard_id", "profile_id", "value"}: kept when it beats the profile's score (always when the board accepts
        // worse scores)
        Reply SubmitScore(ServerCall call)
        {
            var board = Leaderboard(call.Required("leaderboard_id"));
            string profileId = (string)OwnProfile(call, call.Required("profile_id"))["id"];
            long value = (long?)call.Json["value"] ?? throw ServerError.Invalid("value", "Field 'value' is required");
            var score = scores.FirstOrDefault(s => (string)s["leaderboard_id"] == (string)board["id"] && (string)s["profile_id"] == profileId);
            bool ascending = (bool)board["is_order_ascending"];
            if (score == null)
            {
                score = new JObject { ["application_id"] = call.AppId, ["leaderboard_id"] = board["id"], ["profile_id"] = profileId };
                scores.Add(score);
            }
            else if (!(bool)board["is_worse_score_accepted"] && (ascending ? value >= (long)score["value"] : value <= (long)score["value"]))
            {
                return Reply.Created(Ranked(board).First(s => s == score));
            }
            score["value"] = value;
            score["created"] = ServerCall.Now();
            return Reply.Created(Ranked(board).First(s => s == score));
        }

        // with filter.relation_id, of the profiles in that relation only (ranked among them)
        Reply GetScores(ServerCall call)
        {
            var board = Leaderboard(call["board"]);
            IEnumerable<JObject> entries = scores.Where(s => (string)s["leaderboard_id"] == (string)board["id"]);
            string relation = call.QueryValue("filter.relation_id");
            if (relation != null)
            {
                var members = new HashSet<string>(Relation(relation).Select(e => (string)e["element_id"]));
                entries = entries.Where(s => members.Contains((string)s["profile_id"]));
            }
            var ranked = Ranked(board, entries.ToList());
            return Reply.Json(new JArray(Select(ranked, call, "leaderboard_id", "application_id", "relation_id").Select(s => Joined(s, call))));
        }

        Reply DeleteScore(ServerCall call)
        {
            OwnProfile(call, call["profile"]);
            int removed = scores.RemoveAll(s => (string)s["leaderboard_id"] == call["board"] && (string)s["profile_id"] == call["profile"]);
            if (removed == 0) throw ServerError.NotFound("score", "No score of " + call["profile"] + " on " + call["board"]);
            return Reply.NoContent();
        }

        // the newest; 404 when there is none
        JObject LeaguesConfiguration()
        {
            var configuration = resources.Where(r => (string)r["resource_type"] == "LeaguesConfiguration").OrderByDescending(r => (int)r["version"]).FirstOrDefault();
            if (configuration == null) throw ServerError.NotFound("leagues-configuration", "No LeaguesConfiguration resource");
            return configuration;
        }

        // by its property the configuration names; null when none
        JObject LeagueFor(JObject profile)
        {
            var configuration = LeaguesConfiguration();
            string property = (string)configuration.SelectToken("content.rating_property_name");
            long rating = property == null ? 0 : (long?)profile.SelectToken("properties." + property) ?? 0;
            return (configuration.SelectToken("content.leagues") as JArray ?? new JArray()).OfType<JObject>()
                .FirstOrDefault(l => ((long?)l["min_rating"] ?? long.MinValue) <= rating && rating <= ((long?)l["max_rating"] ?? long.MaxValue));
        }

        // body {"profile_id", "value"}: the profile joins the league of its rating at its first score (405 when it fits no league)
        Reply SubmitLeagueScore(ServerCall call)
        {
            var profile = OwnProfile(call, call.Required("profile_id"));
            string profileId = (string)profile["id"];
            long value = (long?)call.Json["value"] ?? throw ServerError.Invalid("value", "Field 'value' is required");
            var score = leagueScores.FirstOrDefault(s => (string)s["profile_id"] == profileId);
            if (score == null)
            {
                var league = LeagueFor(profile);
                if (league == null) throw ServerError.NotAllowed("not-qualified", "NotQualified", "The rating of profile " + profileId + " fits no league");
                score = new JObject { ["application_id"] = call.AppId, ["profile_id"] = profileId, ["league"] = league["name"], ["value"] = value, ["created"] = ServerCall.Now() };
                leagueScores.Add(score);
            }
            else if (value > (long)score["value"])
            {
                score["value"] = value;
                score["created"] = ServerCall.Now();
            }
            return Reply.Created(LeagueRanking(profileId).First(s => s == score));
        }

        List<JObject> LeagueRanking(string profileId)
        {
            var mine = leagueScores.FirstOrDefault(s => (string)s["profile_id"] == profileId);
            return mine == null ? new List<JObject>() : Rank(leagueScores.Where(s => (string)s["league"] == (string)mine["league"]), false);
        }

        // rewards as "reward" in the properties; an empty list when it plays in none
        Reply GetPlayersLeague(ServerCall call)
        {
            Profile(call["profile"]);
            var mine = leagueScores.FirstOrDefault(s => (string)s["profile_id"] == call["profile"]);
            var result = new JArray();
            if (mine != null)
            {
                var configuration = LeaguesConfiguration();
                var league = ((JArray)configuration.SelectToken("content.leagues")).OfType<JObject>().First(l => (string)l["name"] == (string)mine["league"]);
                result.Add(new JObject
                {
                    ["name"] = league["name"], ["min_rating"] = league["min_rating"], ["max_rating"] = league["max_rating"], ["application_id"] = call.AppId,
                    ["properties"] = new JObject { ["reward"] = league["reward"]?.DeepClone() ?? new JArray() }
                });
            }
            return Reply.Json(result);
        }
    }
}
