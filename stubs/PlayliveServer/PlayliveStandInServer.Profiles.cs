// Stand-in for the Playlive REST server (for the Belvinia client): profiles (made from profile
// templates), their inventories, achievement progress, periodic (daily and hourly) rewards and transactions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PlayliveServer.StandIn
{
    public sealed partial class PlayliveStandInServer
    {
        readonly Dictionary<string, SortedDictionary<string, long>> achievementProgress = new Dictionary<string, SortedDictionary<string, long>>();
        readonly Dictionary<string, (DateTime last, int streak)> claims = new Dictionary<string, (DateTime, int)>();
        // purchases, rewards and in-app purchases, as relation elements whose element is the profile
        readonly List<JObject> transactions = new List<JObject>();

        void AddProfileRoutes()
        {
            Route("POST", "profiles", CreateProfile);
            Route("GET", "profiles/{app}", call => Reply.Json(new JArray(Select(profiles.Where(p => (string)p["application_id"] == call["app"]), call))));
            Route("GET", "profiles/{app}/{id}", call => Reply.Json(new JArray(Select(profiles.Where(p => (string)p["id"] == call["id"]), call))));
            Route("PUT", "profiles/{app}/{id}", UpdateProfile);

            Route("GET", "profiles/{app}/{id}/inventory", call => Reply.Json(InventoryJson((string)Profile(call["id"])["id"], call.QueryValue("inventory_name"))));
            Route("POST", "profiles/{app}/{id}/inventory", call => ModifyInventory(call, true));
            Route("DELETE", "profiles/{app}/{id}/inventory", call => ModifyInventory(call, false));

            Route("GET", "profiles/{app}/{id}/achievements", call => Reply.Json(ProgressJson((string)Profile(call["id"])["id"])));
            Route("PUT", "profiles/{app}/{id}/achievements", UpdateAchievements);

            foreach (var kind in new[] { "daily_reward", "hourly_reward" })
            {
                Route("POST", "profiles/{app}/{id}/" + kind, call => ClaimReward(call, kind));
                Route("GET", "profiles/{app}/{id}/" + kind + "_progress", call => Reply.Text(Streak(call["id"], kind).ToString()));
                Route("GET", "profiles/{app}/{id}/" + kind + "_reset", call => Reply.Json(new JObject
                {
                    ["reset_time"] = PeriodStart(kind, DateTime.UtcNow, 1).ToString("o", CultureInfo.InvariantCulture),
                    ["current_time"] = ServerCall.Now()
                }));
            }

            Route("GET", "profiles/{app}/{id}/transactions", call => Reply.Json(new JArray(Select(transactions.Where(t => (string)t["element_id"] == call["id"]), call))));
        }

        // the template's properties (under the ones sent) and items come in; its ord is its position among the account's profiles
        Reply CreateProfile(ServerCall call)
        {
            var profile = (JObject)call.Json.DeepClone();
            if ((string)profile["application_id"] != call.AppId) throw ServerError.Session(403, "other-application", "Profiles are made in the session's application");
            var properties = new JObject();
            JObject template = null;
            if (!string.IsNullOrEmpty((string)profile["profile_template"]))
            {
                template = Resource((string)profile["profile_template"], "profile-template", "ProfileTemplate");
                if (template.SelectToken("content.properties") is JObject defaults) properties.Merge(defaults);
            }
            if (profile["properties"] is JObject sent) properties.Merge(sent);
            profile["properties"] = properties;
            profile["id"] = ServerCall.NewId();
            profile["account_id"] = call.AccountId;
            profile["ord"] = profiles.Count(p => (string)p["account_id"] == call.AccountId && (string)p["application_id"] == call.AppId);
            profile["created"] = ServerCall.Now();
            profiles.Add(profile);
            if (template != null) AddItems((string)profile["id"], Counts(template.SelectToken("content.inventory")));
            return Reply.Created(profile);
        }

        // properties key by key; the identity fields stay
        Reply UpdateProfile(ServerCall call)
        {
            var profile = OwnProfile(call, call["id"]);
            foreach (var field in call.Json)
            {
                if (field.Key == "id" || field.Key == "application_id" || field.Key == "account_id" || field.Key == "ord") continue;
                if (field.Key == "properties" && field.Value is JObject props && profile["properties"] is JObject mine) mine.Merge(props);
                else profile[field.Key] = field.Value.DeepClone();
            }
            return Reply.Json(profile);
        }

        // body {"item_label", "quantity"} or {"items": {label: count}}, with "inventory_name" or not
        Reply ModifyInventory(ServerCall call, bool add)
        {
            string profileId = (string)OwnProfile(call, call["id"])["id"];
            var body = call.Json;
            var items = body["items"] != null ? Counts(body["items"]) : new Dictionary<string, long> { [call.Required("item_label")] = (long?)body["quantity"] ?? 1 };
            if (items.Count == 0 || items.Values.Any(v => v <= 0)) throw ServerError.Invalid("quantity", "Nothing to change: quantities are positive");
            string name = (string)body["inventory_name"];
            if (add) AddItems(profileId, items, name);
            else RemoveItems(profileId, items, name);
            return Reply.Json(InventoryJson(profileId, name));
        }

        SortedDictionary<string, long> Progress(string profileId)
        {
            SortedDictionary<string, long> progress;
            if (!achievementProgress.TryGetValue(profileId, out progress)) achievementProgress[profileId] = progress = new SortedDictionary<string, long>();
            return progress;
        }

        JObject ProgressJson(string profileId)
        {
            var progress = new JObject();
            foreach (var p in Progress(profileId)) progress[p.Key] = p.Value;
            return new JObject { ["relation_type"] = "Achievement.Progress", ["element_id"] = profileId, ["properties"] = new JObject { ["progress"] = progress } };
        }

        // body {"progress": {label: value}}: progress only goes up; an achievement that reaches its requirement (1 by default)
        // adds its reward to the inventory, once
        Reply UpdateAchievements(ServerCall call)
        {
            string profileId = (string)OwnProfile(call, call["id"])["id"];
            var sent = call.Json["progress"] as JObject;
            if (sent == null) throw ServerError.Invalid("progress", "Field 'progress' is required");
            var progress = Progress(profileId);
            foreach (var p in sent)
            {
                var achievement = Resource(p.Key, "achievement", "Achievement");
                long before, now = (long)p.Value;
                progress.TryGetValue(p.Key, out before);
                if (now <= before) continue;
                progress[p.Key] = now;
                long requirement = (long?)achievement.SelectToken("content.requirement") ?? 1;
                if (before < requirement && now >= requirement) AddItems(profileId, AddedValues(achievement.SelectToken("content.reward")));
            }
            return Reply.Json(ProgressJson(profileId));
        }

        // UTC day or hour, moved by some periods
        static DateTime PeriodStart(string kind, DateTime time, int move = 0)
        {
            return kind == "daily_reward"
                ? time.Date.AddDays(move)
                : new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0, DateTimeKind.Utc).AddHours(move);
        }

        // claims in a row up to the current or the previous period; 0 once a period was missed
        int Streak(string profileId, string kind)
        {
            (DateTime last, int streak) claim;
            if (!claims.TryGetValue(profileId + "/" + kind, out claim)) return 0;
            return PeriodStart(kind, claim.last) >= PeriodStart(kind, DateTime.UtcNow, -1) ? claim.streak : 0;
        }

        // once a period: the streak day's reward (PeriodicRewardSettings labelled as the kind, its "rewards" cycling)
        Reply ClaimReward(ServerCall call, string kind)
        {
            string profileId = (string)OwnProfile(call, call["id"])["id"];
            var settings = Resource(kind, "periodic-reward-settings", "PeriodicRewardSettings");
            var rewards = settings.SelectToken("content.rewards") as JArray;
            if (rewards == null || rewards.Count == 0) throw ServerError.NotFound("periodic-reward", "No rewards in " + kind);
            string key = profileId + "/" + kind;
            var now = DateTime.UtcNow;
            (DateTime last, int streak) claim;
            if (claims.TryGetValue(key, out claim) && PeriodStart(kind, claim.last) == PeriodStart(kind, now))
                throw ServerError.NotAllowed("already-claimed", "AlreadyClaimed", "The " + kind.Replace('_', ' ') + " was claimed; next at " + PeriodStart(kind, now, 1).ToString("o"));
            int streak = Streak(profileId, kind) + 1;
            claims[key] = (now, streak);
            var reward = (JObject)rewards[(streak - 1) % rewards.Count];
            AddItems(profileId, Counts(reward));
            var transaction = NewTransaction(call, profileId, kind == "daily_reward" ? "Transaction.DailyReward" : "Transaction.HourlyReward",
                new JObject { ["reward"] = reward.DeepClone(), ["progress"] = streak });
            return Reply.Created(transaction);
        }

        JObject NewTransaction(ServerCall call, string profileId, string type, JObject properties)
        {
            properties["application_id"] = call.AppId;
            var transaction = new JObject
            {
                ["id"] = ServerCall.NewId(), ["relation_id"] = ServerCall.NewId(), ["element_id"] = profileId, ["relation_type"] = type,
                ["creation_time"] = ServerCall.Now(), ["account_id"] = call.AccountId, ["properties"] = properties
            };
            transactions.Add(transaction);
            return transaction;
        }
    }
}
