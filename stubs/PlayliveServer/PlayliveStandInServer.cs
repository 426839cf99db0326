// Stand-in for the Playlive REST server (for the Belvinia client): a plain HTTP server on
// 127.0.0.1 (a free port of its own) that answers the routes Belvinia calls by keeping what it is sent in memory.
// Sessions come in the Authorization header (the session id); errors are JSON bodies (see ServerError).
// What an administrator would set up on a real server (resources, leaderboards, topics) is added by code: AddResource,
// AddLeaderboard, AddTopic. Resource contents it reads: Item/Currency/ItemPackage "price" (a list of {currency: amount}),
// ItemPackage "items" and IAPPackage "added_value" and Achievement "reward" (lists of {"label", "quantity"}), Achievement
// "requirement", ProfileTemplate "properties" and "inventory" ({label: count}), PeriodicRewardSettings (label daily_reward or
// hourly_reward) "rewards" (a list of {label: count}, one a day of the streak), LeaguesConfiguration "rating_property_name" and
// "leagues" ({"name", "min_rating", "max_rating", "reward"}), Item "zero_quantity_allowed_in_inventory".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PlayliveServer.StandIn
{
    public sealed partial class PlayliveStandInServer : IDisposable
    {
        const string DefaultInventory = "default";
        static readonly string[] CastTypes = { "Integer", "Float", "DateTime", "Boolean", "UUID" };
        static readonly string[] Operators = { "e", "g", "ge", "l", "le", "ne" };

        readonly object gate = new object();
        readonly List<(string method, string[] pattern, bool open, Func<ServerCall, Reply> handler)> routes =
            new List<(string, string[], bool, Func<ServerCall, Reply>)>();
        HttpListener listener;

        readonly List<JObject> accounts = new List<JObject>();
        readonly List<JObject> oauthAccounts = new List<JObject>();
        readonly Dictionary<string, JObject> sessions = new Dictionary<string, JObject>();
        readonly List<JObject> profiles = new List<JObject>();
        readonly Dictionary<string, SortedDictionary<string, long>> inventories = new Dictionary<string, SortedDictionary<string, long>>();
        readonly List<JObject> resources = new List<JObject>();

        // applicationId: 32 hexadecimal digits; a new one by default
        public PlayliveStandInServer(string applicationId = null)
        {
            ApplicationId = applicationId ?? ServerCall.NewId();
            AddAccountRoutes();
            AddProfileRoutes();
            AddRelationRoutes();
            AddContentRoutes();
            AddScoreRoutes();
        }

        public Uri BaseUri { get; private set; }

        public string ApplicationId { get; private set; }

        public string ApiVersion { get; set; } = "2.5.7";

        // while above 0, each request is answered 503 ServerIsBusy and counts it down
        public int BusyReplies { get; set; }

        public Uri Start()
        {
            for (int attempt = 0; ; attempt++)
            {
                int port = FreePort();
                var l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try { l.Start(); }
                catch (HttpListenerException) when (attempt < 5) { continue; }
                listener = l;
                BaseUri = new Uri("http://127.0.0.1:" + port);
                Task.Run(() => Listen(l));
                return BaseUri;
            }
        }

        public void Stop()
        {
            var l = listener;
            listener = null;
            if (l != null) l.Close();
        }

        public void Dispose() { Stop(); }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        #region administration (what a real server's console would set up)

        // label and resource_type required; id, version 1, application_id and creation_time filled when missing
        public string AddResource(string json)
        {
            var resource = JObject.Parse(json);
            if (string.IsNullOrEmpty((string)resource["label"]) || string.IsNullOrEmpty((string)resource["resource_type"]))
                throw new ArgumentException("A resource needs a label and a resource_type");
            Fill(resource, "id", ServerCall.NewId());
            Fill(resource, "application_id", ApplicationId);
            Fill(resource, "version", 1);
            Fill(resource, "creation_time", ServerCall.Now());
            lock (gate) resources.Add(resource);
            return (string)resource["id"];
        }

        public string AddLeaderboard(string name, bool isOrderAscending = false, bool isWorseScoreAccepted = false)
        {
            var board = new JObject
            {
                ["id"] = ServerCall.NewId(), ["application_id"] = ApplicationId, ["name"] = name, ["type"] = "Global",
                ["is_order_ascending"] = isOrderAscending, ["is_worse_score_accepted"] = isWorseScoreAccepted,
                ["created"] = ServerCall.Now(), ["updated"] = ServerCall.Now()
            };
            lock (gate) leaderboards.Add(board);
            return (string)board["id"];
        }

        public string AddTopic(string name)
        {
            var topic = new JObject { ["id"] = ServerCall.NewId(), ["application_id"] = ApplicationId, ["name"] = name, ["created"] = ServerCall.Now() };
            lock (gate) topics.Add(topic);
            return (string)topic["id"];
        }

        #endregion

        #region requests

        void Route(string method, string pattern, Func<ServerCall, Reply> handler, bool open = false)
        {
            routes.Add((method, pattern.Split('/'), open, handler));
        }

        async Task Listen(HttpListener l)
        {
            while (l.IsListening)
            {
                HttpListenerContext context;
                try { context = await l.GetContextAsync(); }
                catch (Exception) { return; } // closed
                try { Answer(context); }
                catch (Exception) { } // the client went away
            }
        }

        void Answer(HttpListenerContext context)
        {
            Reply reply;
            try { reply = Dispatch(context.Request); }
            catch (ServerError e) { reply = Reply.Json(e.ToJson(), e.Status); }
            catch (Exception e) { reply = Reply.Json(new JObject { ["type"] = "/internal-server-error", ["title"] = "InternalServerError", ["status"] = 500, ["detail"] = e.Message }, 500); }

            var response = context.Response;
            response.StatusCode = reply.Status;
            if (reply.Status != 204)
            {
                byte[] data = Encoding.UTF8.GetBytes(reply.Body);
                response.ContentType = reply.ContentType + "; charset=utf-8";
                response.ContentLength64 = data.Length;
                response.OutputStream.Write(data, 0, data.Length);
            }
            response.Close();
        }

        Reply Dispatch(HttpListenerRequest request)
        {
            var call = new ServerCall { Method = request.HttpMethod.ToUpperInvariant() };
            string raw = request.RawUrl ?? "/";
            int q = raw.IndexOf('?');
            call.Segments = (q < 0 ? raw : raw.Substring(0, q)).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(Uri.UnescapeDataString).ToArray();
            if (q >= 0)
                foreach (var pair in raw.Substring(q + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int eq = pair.IndexOf('=');
                    call.Query[Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
                }
            string text;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) text = reader.ReadToEnd();
            if (!string.IsNullOrWhiteSpace(text))
            {
                try { call.Body = JToken.Parse(text); }
                catch (JsonException) { throw ServerError.Invalid("body", "The body is not JSON"); }
            }

            lock (gate)
            {
                if (BusyReplies > 0)
                {
                    BusyReplies--;
                    throw ServerError.Busy();
                }
                foreach (var route in routes)
                {
                    if (route.method != call.Method || !Bind(route.pattern, call)) continue;
                    if (!route.open)
                    {
                        string id = request.Headers["Authorization"];
                        if (string.IsNullOrEmpty(id) || !sessions.TryGetValue(id, out call.Session))
                            throw ServerError.Session(401, "unknown-session", "No valid session in the Authorization header");
                        string app;
                        if (call.Path.TryGetValue("app", out app) && app != call.AppId)
                            throw ServerError.Session(403, "other-application", "The session belongs to another application");
                    }
                    return route.handler(call);
                }
            }
            throw ServerError.NotFound("route", call.Method + " /" + string.Join("/", call.Segments) + " is not a route of this server");
        }

        static bool Bind(string[] pattern, ServerCall call)
        {
            if (pattern.Length != call.Segments.Length) return false;
            call.Path.Clear();
            for (int i = 0; i < pattern.Length; i++)
            {
                if (pattern[i].StartsWith("{")) call.Path[pattern[i].Trim('{', '}')] = call.Segments[i];
                else if (pattern[i] != call.Segments[i]) return false;
            }
            return true;
        }

        #endregion

        #region selection by the query (filter., search., order., offset, limit)

        // filters on the fields named in handled are left to the caller
        static List<JObject> Select(IEnumerable<JObject> records, ServerCall call, params string[] handled)
        {
            var filters = new List<(string field, string op, string value)>();
            var searches = new List<(string field, string text)>();
            (string field, bool descending)? order = null;
            foreach (var q in call.Query)
            {
                if (q.Key.StartsWith("filter."))
                {
                    var parts = q.Key.Substring(7).Split('.');
                    int n = parts.Length;
                    string op = "e";
                    if (n > 1 && CastTypes.Contains(parts[n - 1])) n--;
                    if (n > 1 && Operators.Contains(parts[n - 1])) op = parts[--n];
                    string field = string.Join(".", parts, 0, n);
                    if (!handled.Contains(field)) filters.Add((field, op, q.Value));
                }
                else if (q.Key.StartsWith("search.")) searches.Add((q.Key.Substring(7), q.Value));
                else if (q.Key.StartsWith("order."))
                {
                    var parts = q.Key.Substring(6).Split('.');
                    int n = parts.Length > 1 && CastTypes.Contains(parts[parts.Length - 1]) ? parts.Length - 1 : parts.Length;
                    order = (string.Join(".", parts, 0, n), q.Value.Equals("desc", StringComparison.OrdinalIgnoreCase));
                }
            }
            IEnumerable<JObject> result = records.Where(r =>
                filters.All(f => Matches(r.SelectToken(f.field), f.op, f.value)) &&
                searches.All(s => (Text(r.SelectToken(s.field)) ?? "").IndexOf(s.text, StringComparison.OrdinalIgnoreCase) >= 0));
            if (order.HasValue)
            {
                var o = order.Value;
                var comparer = Comparer<string>.Create((a, b) => CompareValues(a, b));
                result = o.descending ? result.OrderByDescending(r => Text(r.SelectToken(o.field)), comparer) : result.OrderBy(r => Text(r.SelectToken(o.field)), comparer);
            }
            uint offset, limit;
            if (uint.TryParse(call.QueryValue("offset"), out offset)) result = result.Skip((int)offset);
            if (uint.TryParse(call.QueryValue("limit"), out limit)) result = result.Take((int)limit);
            return result.ToList();
        }

        static bool Matches(JToken actual, string op, string expected)
        {
            string text = Text(actual);
            if (expected == "None") return op == "ne" ? text != null : text == null;
            if (op == "e" || op == "ne") return expected.Split(',').Contains(text) == (op == "e");
            if (text == null) return false;
            int c = CompareValues(text, expected);
            return op == "g" ? c > 0 : op == "ge" ? c >= 0 : op == "l" ? c < 0 : c <= 0;
        }

        // as the query writes it: booleans lower case, numbers invariant; null for null or missing
        static string Text(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null) return null;
            if (token.Type == JTokenType.Boolean) return (bool)token ? "true" : "false";
            if (token.Type == JTokenType.Integer || token.Type == JTokenType.Float) return ((IFormattable)((JValue)token).Value).ToString(null, CultureInfo.InvariantCulture);
            return token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
        }

        // numbers as numbers, dates as dates, anything else as ordinal text; null first
        static int CompareValues(string a, string b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            double x, y;
            if (double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out x) && double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out y)) return x.CompareTo(y);
            DateTime d, e;
            if (DateTime.TryParse(a, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out d) && DateTime.TryParse(b, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out e)) return d.ToUniversalTime().CompareTo(e.ToUniversalTime());
            return string.CompareOrdinal(a, b);
        }

        #endregion

        #region shared helpers

        static void Fill(JObject o, string field, JToken value)
        {
            if (o[field] == null || o[field].Type == JTokenType.Null) o[field] = value;
        }

        // the newest version (of one of the types, when given); 404 if none
        JObject Resource(string label, string what, params string[] types)
        {
            var found = resources.Where(r => (string)r["label"] == label && (types.Length == 0 || types.Contains((string)r["resource_type"])))
                .OrderByDescending(r => (int)r["version"]).FirstOrDefault();
            if (found == null) throw ServerError.NotFound(what, "No " + (types.Length > 0 ? string.Join("/", types) : "resource") + " labelled '" + label + "'");
            return found;
        }

        JObject Profile(string id)
        {
            var profile = profiles.FirstOrDefault(p => (string)p["id"] == id);
            if (profile == null) throw ServerError.NotFound("profile", "No profile " + id);
            return profile;
        }

        // 404 when missing, 403 when someone else's
        JObject OwnProfile(ServerCall call, string id)
        {
            var profile = Profile(id);
            if ((string)profile["account_id"] != call.AccountId) throw ServerError.Session(403, "not-your-profile", "Profile " + id + " belongs to another account");
            return profile;
        }

        SortedDictionary<string, long> Inventory(string profileId, string name)
        {
            string key = profileId + "/" + (string.IsNullOrEmpty(name) ? DefaultInventory : name);
            SortedDictionary<string, long> items;
            if (!inventories.TryGetValue(key, out items)) inventories[key] = items = new SortedDictionary<string, long>();
            return items;
        }

        JObject InventoryJson(string profileId, string name)
        {
            var items = new JObject();
            foreach (var item in Inventory(profileId, name)) items[item.Key] = item.Value;
            return new JObject
            {
                ["relation_type"] = "Inventory", ["element_id"] = profileId, ["inventory_name"] = string.IsNullOrEmpty(name) ? DefaultInventory : name,
                ["properties"] = new JObject { ["items"] = items }
            };
        }

        // each label a resource of the application
        void AddItems(string profileId, IDictionary<string, long> items, string inventoryName = null)
        {
            foreach (var item in items)
            {
                Resource(item.Key, "item");
                if (item.Value < 0) throw ServerError.Invalid("quantity", "Quantities are positive");
            }
            var inventory = Inventory(profileId, inventoryName);
            foreach (var item in items)
            {
                long count;
                inventory.TryGetValue(item.Key, out count);
                inventory[item.Key] = count + item.Value;
            }
        }

        // all or none (405 when there are not enough); an item at zero leaves the inventory unless its content allows it
        void RemoveItems(string profileId, IDictionary<string, long> items, string inventoryName = null, string what = "not-enough-items")
        {
            var inventory = Inventory(profileId, inventoryName);
            foreach (var item in items)
            {
                long count;
                inventory.TryGetValue(item.Key, out count);
                if (count < item.Value)
                    throw ServerError.NotAllowed(what, what == "not-enough-items" ? "NotEnoughItems" : "InsufficientFunds",
                        string.Format("{0} {1} needed, {2} in the inventory", item.Value, item.Key, count));
            }
            foreach (var item in items)
            {
                long left = inventory[item.Key] - item.Value;
                var resource = resources.FirstOrDefault(r => (string)r["label"] == item.Key);
                bool keepZero = resource != null && (bool?)resource.SelectToken("content.zero_quantity_allowed_in_inventory") == true;
                if (left > 0 || keepZero) inventory[item.Key] = left;
                else inventory.Remove(item.Key);
            }
        }

        // {label: count}
        static Dictionary<string, long> Counts(JToken counts, long times = 1)
        {
            var result = new Dictionary<string, long>();
            if (counts is JObject o)
                foreach (var p in o) result[p.Key] = (long)p.Value * times;
            return result;
        }

        // from a list of {"label", "quantity"}
        static Dictionary<string, long> AddedValues(JToken list, long times = 1)
        {
            var result = new Dictionary<string, long>();
            if (list is JArray a)
                foreach (var v in a)
                {
                    string label = (string)v["label"];
                    long count;
                    result.TryGetValue(label, out count);
                    result[label] = count + ((long?)v["quantity"] ?? 1) * times;
                }
            return result;
        }

        #endregion
    }
}
