// Stand-in for the Playlive REST server (for the Belvinia client): one received request, parsed
// (path segments, query, JSON body, session), and the reply to it.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace PlayliveServer.StandIn
{
    internal sealed class ServerCall
    {
        public string Method;
        public string[] Segments;
        // bound by the route ("{app}", "{id}"...)
        public Dictionary<string, string> Path = new Dictionary<string, string>();
        public Dictionary<string, string> Query = new Dictionary<string, string>();
        public JToken Body;
        // null on the routes open without one
        public JObject Session;

        public string this[string pathParameter] { get { return Path[pathParameter]; } }

        public string AccountId { get { return (string)Session["account_id"]; } }
        public string AppId { get { return (string)Session["application_id"]; } }

        // 400 when it is not a JSON object
        public JObject Json
        {
            get
            {
                var o = Body as JObject;
                if (o == null) throw ServerError.Invalid("body", "A JSON object body is expected");
                return o;
            }
        }

        // 400 when missing
        public string Required(string field)
        {
            string value = (string)Json[field];
            if (string.IsNullOrEmpty(value)) throw ServerError.Invalid(field.Replace('_', '-'), "Field '" + field + "' is required");
            return value;
        }

        public string QueryValue(string name)
        {
            string value;
            return Query.TryGetValue(name, out value) ? value : null;
        }

        public static string NewId() { return Guid.NewGuid().ToString("N"); }

        public static string Now() { return DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture); }
    }

    internal sealed class Reply
    {
        public int Status = 200;
        public string Body = "";
        public string ContentType = "application/json";

        public static Reply Json(JToken body, int status = 200) { return new Reply { Status = status, Body = body.ToString(Newtonsoft.Json.Formatting.None) }; }

        public static Reply Created(JToken body) { return Json(body, 201); }

        public static Reply Text(string text) { return new Reply { Body = text, ContentType = "text/plain" }; }

        public static Reply NoContent() { return new Reply { Status = 204 }; }
    }
}
