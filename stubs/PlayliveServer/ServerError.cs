// Stand-in for the Playlive REST server (for the Belvinia client): an error reply, sent as
// {"type": "/kind/detail", "title": "...", "status": n, "detail": "..."} (what Belvinia's BaseException.FromRawJSONError reads).
using System;
using Newtonsoft.Json.Linq;

namespace PlayliveServer.StandIn
{
    internal sealed class ServerError : Exception
    {
        ServerError(int status, string type, string title, string detail) : base(detail)
        {
            Status = status;
            Type = type;
            Title = title;
        }

        public int Status { get; private set; }
        public string Type { get; private set; }
        public string Title { get; private set; }

        public JObject ToJson()
        {
            return new JObject { ["type"] = Type, ["title"] = Title, ["status"] = Status, ["detail"] = Message };
        }

        public static ServerError Invalid(string what, string detail) { return new ServerError(400, "/invalid-argument/" + what, "InvalidArgument", detail); }

        public static ServerError Session(int status, string what, string detail) { return new ServerError(status, "/illegal-session/" + what, "IllegalSession", detail); }

        public static ServerError NotFound(string what, string detail) { return new ServerError(404, "/undefined-object/" + what, "UndefinedObject", detail); }

        public static ServerError NotAllowed(string what, string title, string detail) { return new ServerError(405, "/invalid-operation/" + what, title, detail); }

        public static ServerError Busy() { return new ServerError(503, "/server-is-busy", "ServerIsBusy", "Too many requests, try again later"); }

        // the routes this stand-in does not provide (browser OAuth flows)
        public static ServerError NotAvailable(string detail) { return new ServerError(501, "/invalid-operation/not-available", "NotAvailable", detail); }
    }
}
