// Stand-in for the Playlive REST server (for the Belvinia client): resources (by type, label and
// version), application states, messages (with attachments claimed into the inventory), topics and their subscribers, and
// in-app purchases (the store is not reached: a receipt proves a paid purchase only when a test's own call accepted it).
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PlayliveServer.StandIn
{
    public sealed partial class PlayliveStandInServer
    {
        // the types a filter on a base type includes with include_subclasses
        static readonly Dictionary<string, string[]> Subclasses = new Dictionary<string, string[]> { ["Item"] = new[] { "Item", "Currency" } };

        readonly List<JObject> states = new List<JObject>();
        readonly List<JObject> messages = new List<JObject>();
        readonly List<JObject> topics = new List<JObject>();
        readonly List<JObject> subscribers = new List<JObject>();

        void AddContentRoutes()
        {
            Route("GET", "resources/{app}", call => Reply.Json(new JArray(SelectResources(call, resources))));
            Route("GET", "resources/{app}/{key}/versions", call => Reply.Json(new JArray(
                resources.Where(r => (string)r["label"] == call["key"]).Select(r => (int)r["version"]).Distinct().OrderBy(v => v))));
            // the segment after the application is a resource id or a label
            Route("GET", "resources/{app}/{key}", call => Reply.Json(new JArray(SelectResources(call,
                resources.Where(r => (string)r["id"] == call["key"] || (string)r["label"] == call["key"])))));

            Route("POST", "states/{action}", call =>
            {
                var state = (JObject)call.Json.DeepClone();
                state["id"] = ServerCall.NewId();
                state["application_id"] = call.AppId;
                state["account_id"] = call.AccountId;
                state["action"] = call["action"];
                state["created"] = ServerCall.Now();
                states.Add(state);
                return Reply.Created(state);
            });
            Route("GET", "states/{app}", call => Reply.Json(new JArray(Select(states.Where(s => (string)s["application_id"] == call["app"]), call))));
            Route("GET", "states/{app}/{id}", call => Reply.Json(new JArray(Select(states.Where(s => (string)s["id"] == call["id"]), call))));

            Route("POST", "messages", SendMessage);
            Route("GET", "messages/{app}", GetMessages);
            Route("POST", "messages/{app}/{id}/claim", ClaimMessage);

            Route("GET", "topics/{app}", call => Reply.Json(new JArray(Select(topics, call))));
            Route("GET", "topics/{app}/{id}", call => Reply.Json(new JArray(Select(topics.Where(t => (string)t["id"] == call["id"]), call))));
            Route("POST", "topics/{app}/{id}/subscribers", call => Reply.Created(Subscribe(call, call.Required("profile_id"), call.Json["push_properties"] as JObject, null)));
            Route("PUT", "topics/{app}/{id}/subscribers", ModifySubscription);
            Route("DELETE", "topics/{app}/{id}/subscribers/{profile}", Unsubscribe);
            Route("GET", "profiles/{app}/{id}/topics", call => Reply.Json(new JArray(
                subscribers.Where(s => (string)s["profile_id"] == call["id"]).Select(s => s["topic_id"]))));

            Route("POST", "iap/{store}/start", StartPurchase);
            Route("POST", "iap/{store}/validate", ValidatePurchase);
            Route("POST", "iap/{store}/buy", CompletePurchase);
        }

        #region resources

        // filter.resource_type (with filter.include_subclasses) and other filters; of each label the newest version up to
        // "version" (exactly it with strict=true)
        List<JObject> SelectResources(ServerCall call, IEnumerable<JObject> candidates)
        {
            string type = call.QueryValue("filter.resource_type");
            string[] types = type == null ? null : call.QueryValue("filter.include_subclasses") == "true" && Subclasses.ContainsKey(type) ? Subclasses[type] : new[] { type };
            int version;
            bool limited = int.TryParse(call.QueryValue("version"), out version), strict = call.QueryValue("strict") == "true";
            var matching = candidates.Where(r => (string)r["application_id"] == call["app"] && (types == null || types.Contains((string)r["resource_type"]))
                && (!limited || (strict ? (int)r["version"] == version : (int)r["version"] <= version)));
            var newest = matching.GroupBy(r => (string)r["label"]).Select(g => g.OrderByDescending(r => (int)r["version"]).First());
            return Select(newest, call, "resource_type", "include_subclasses");
        }

        #endregion

        #region messages

        // to a profile ("destination") or to all (none); the properties may carry an "attachment" {label: count} the receiver claims
        Reply SendMessage(ServerCall call)
        {
            var message = (JObject)call.Json.DeepClone();
            OwnProfile(call, call.Required("sender"));
            string destination = (string)message["destination"];
            if (!string.IsNullOrEmpty(destination)) Profile(destination);
            message["id"] = ServerCall.NewId();
            message["application_id"] = call.AppId;
            message["status"] = "NEW";
            message["created"] = ServerCall.Now();
            message["claimed_by"] = new JArray();
            Fill(message, "delivery_mode", "SINGLE");
            messages.Add(message);
            return Reply.Created(message);
        }

        // filter.destination, and with filter.include_broadcast the messages to all
        Reply GetMessages(ServerCall call)
        {
            string destination = call.QueryValue("filter.destination");
            bool broadcast = call.QueryValue("filter.include_broadcast") != "false";
            var selected = messages.Where(m => (string)m["application_id"] == call["app"] &&
                (destination == null || (string)m["destination"] == destination || (broadcast && string.IsNullOrEmpty((string)m["destination"]))));
            return Reply.Json(new JArray(Select(selected, call, "destination", "include_broadcast")));
        }

        // body {"profile_id", "inventory_name"}: the attachment goes into the receiver's inventory, once
        Reply ClaimMessage(ServerCall call)
        {
            var message = messages.FirstOrDefault(m => (string)m["id"] == call["id"]);
            if (message == null) throw ServerError.NotFound("message", "No message " + call["id"]);
            string profileId = (string)OwnProfile(call, call.Required("profile_id"))["id"];
            string destination = (string)message["destination"];
            if (!string.IsNullOrEmpty(destination) && destination != profileId)
                throw ServerError.NotAllowed("not-addressed", "NotAddressed", "Message " + call["id"] + " is not for profile " + profileId);
            var claimedBy = (JArray)message["claimed_by"];
            if (claimedBy.Any(p => (string)p == profileId))
                throw ServerError.NotAllowed("already-claimed", "AlreadyClaimed", "Message " + call["id"] + " was claimed");
            AddItems(profileId, Counts(message.SelectToken("properties.attachment")), (string)call.Json["inventory_name"]);
            claimedBy.Add(profileId);
            if (!string.IsNullOrEmpty(destination)) message["status"] = "DELIVERED";
            return Reply.Json(message);
        }

        #endregion

        #region topics

        JObject Topic(string id)
        {
            var topic = topics.FirstOrDefault(t => (string)t["id"] == id);
            if (topic == null) throw ServerError.NotFound("topic", "No topic " + id);
            return topic;
        }

        // a subscriber keeps the list of its devices' push settings
        JObject Subscribe(ServerCall call, string profileId, JObject device, IEnumerable<JObject> removedDevices)
        {
            string topicId = (string)Topic(call["id"])["id"];
            OwnProfile(call, profileId);
            var subscriber = subscribers.FirstOrDefault(s => (string)s["topic_id"] == topicId && (string)s["profile_id"] == profileId);
            if (subscriber == null)
            {
                subscriber = new JObject { ["topic_id"] = topicId, ["profile_id"] = profileId, ["devices"] = new JArray(), ["created"] = ServerCall.Now() };
                subscribers.Add(subscriber);
            }
            var devices = (JArray)subscriber["devices"];
            if (device != null && !devices.Any(d => JToken.DeepEquals(d, device))) devices.Add(device);
            foreach (var removed in removedDevices ?? new JObject[0])
                foreach (var d in devices.Where(d => JToken.DeepEquals(d, removed)).ToList()) d.Remove();
            return subscriber;
        }

        // body {"profile_id", "push_properties": {"subscribe": JSON text of a list of settings, "unsubscribe": ...}}
        Reply ModifySubscription(ServerCall call)
        {
            var push = call.Json["push_properties"] as JObject;
            JArray Devices(string field) => push != null && push[field] != null ? JArray.Parse((string)push[field]) : new JArray();
            var subscriber = Subscribe(call, call.Required("profile_id"), null, Devices("unsubscribe").OfType<JObject>());
            foreach (JObject device in Devices("subscribe").OfType<JObject>()) Subscribe(call, (string)subscriber["profile_id"], device, null);
            return Reply.Json(subscriber);
        }

        // body {"push_properties": a device's settings}; the subscription ends with its last device, or at once without settings
        Reply Unsubscribe(ServerCall call)
        {
            OwnProfile(call, call["profile"]);
            var subscriber = subscribers.FirstOrDefault(s => (string)s["topic_id"] == call["id"] && (string)s["profile_id"] == call["profile"]);
            if (subscriber == null) throw ServerError.NotFound("subscriber", "Profile " + call["profile"] + " is not subscribed to " + call["id"]);
            var device = call.Body is JObject o ? o["push_properties"] as JObject : null;
            var devices = (JArray)subscriber["devices"];
            if (device != null) foreach (var d in devices.Where(d => JToken.DeepEquals(d, device)).ToList()) d.Remove();
            if (device == null || devices.Count == 0) subscribers.Remove(subscriber);
            return Reply.NoContent();
        }

        #endregion

        #region in-app purchases

        // body {"profile_id", "package_id"}: a Transaction.IAP for the IAPPackage whose store_id (or label) it is
        Reply StartPurchase(ServerCall call)
        {
            string profileId = (string)OwnProfile(call, call.Required("profile_id"))["id"];
            string packageId = call.Required("package_id");
            var package = resources.FirstOrDefault(r => (string)r["resource_type"] == "IAPPackage" &&
                ((string)r.SelectToken("content.store_id") == packageId || (string)r["label"] == packageId));
            if (package == null) throw ServerError.NotFound("iap-package", "No IAPPackage " + packageId);
            return Reply.Created(NewTransaction(call, profileId, "Transaction.IAP", new JObject
            {
                ["package_id"] = packageId, ["package_label"] = package["label"], ["store"] = call["store"], ["status"] = "started"
            }));
        }

        JObject Purchase(ServerCall call)
        {
            string id = call.Required("transaction_id");
            var transaction = transactions.FirstOrDefault(t => (string)t["id"] == id && (string)t["relation_type"] == "Transaction.IAP" && (string)t["account_id"] == call.AccountId);
            if (transaction == null) throw ServerError.NotFound("iap-transaction", "No purchase " + id);
            if ((string)transaction.SelectToken("properties.store") != call["store"]) throw ServerError.Invalid("store", "Purchase " + id + " was started in another store");
            return transaction;
        }

        // unpaid by default: only a test's own call accepts a receipt
        readonly HashSet<string> paidReceipts = new HashSet<string>();

        // receipt, google signature or amazon receipt_id
        public void AcceptReceipt(string receipt) { lock (gate) paidReceipts.Add(receipt); }

        // receipt (apple), message and signature (google), receipt_id and user_id (amazon)
        void RequireReceipt(ServerCall call)
        {
            var body = call.Json;
            string proof = (string)body["receipt"] ?? (string)body["signature"] ?? (string)body["receipt_id"];
            if (string.IsNullOrEmpty(proof) || !paidReceipts.Contains(proof))
                throw ServerError.Invalid("receipt", "The store was not paid for this purchase");
        }

        Reply ValidatePurchase(ServerCall call)
        {
            RequireReceipt(call);
            if (call.Json["transaction_id"] == null || call.Json["transaction_id"].Type == JTokenType.Null)
                return Reply.Created(new JObject { ["status"] = "valid" });
            var transaction = Purchase(call);
            if ((string)transaction.SelectToken("properties.status") == "started") transaction["properties"]["status"] = "validated";
            return Reply.Created(transaction);
        }

        // once: the package's added_value goes into the inventory
        Reply CompletePurchase(ServerCall call)
        {
            RequireReceipt(call);
            var transaction = Purchase(call);
            if ((string)transaction.SelectToken("properties.status") == "success")
                throw ServerError.NotAllowed("already-bought", "AlreadyBought", "Purchase " + transaction["id"] + " is complete");
            var package = Resource((string)transaction.SelectToken("properties.package_label"), "iap-package", "IAPPackage");
            AddItems((string)transaction["element_id"], AddedValues(package.SelectToken("content.added_value")));
            transaction["properties"]["status"] = "success";
            transaction["properties"]["price_real"] = call.Json["price_real"];
            return Reply.Created(transaction);
        }

        #endregion
    }
}
