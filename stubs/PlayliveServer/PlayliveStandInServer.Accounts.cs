// Stand-in for the Playlive REST server (for the Belvinia client): accounts, sessions, OAuth
// accounts of mobile logins (the browser OAuth flows are not available), and the utils routes.
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PlayliveServer.StandIn
{
    public sealed partial class PlayliveStandInServer
    {
        void AddAccountRoutes()
        {
            Route("GET", "version", call => Reply.Json(new JObject { ["API_VERSION"] = "v" + ApiVersion, ["GIT_COMMIT"] = "release-" + ApiVersion + "-standin" }), true);
            // local time of the server, in the form the client parses ("-" and "_" for "/" and ":")
            Route("GET", "utils/time", call => Reply.Text(DateTime.Now.ToString("yyyy-MM-dd HH_mm_ss", CultureInfo.InvariantCulture)), true);

            Route("POST", "accounts/tmp", CreateTemporaryAccount, true);
            Route("POST", "accounts", CreateAccount, true);
            Route("POST", "accounts/oauth/mobile", LinkOAuthAccount);
            Route("POST", "accounts/oauth", call => throw ServerError.NotAvailable("Browser OAuth flows are not available on this server"));
            Route("GET", "accounts/oauth/count", call => Reply.Text(Select(oauthAccounts, call).Count.ToString()));
            Route("GET", "accounts/oauth", call => Reply.Json(new JArray(Select(oauthAccounts, call))));
            Route("DELETE", "accounts/oauth/{app}/{provider}", UnlinkOAuthAccount);
            Route("GET", "accounts", call => Reply.Json(new JArray(Select(accounts, call).Select(PublicAccount))));
            Route("GET", "accounts/{id}", call => Reply.Json(new JArray(Select(accounts.Where(a => (string)a["id"] == call["id"]), call).Select(PublicAccount))));
            Route("PUT", "accounts/{id}", UpdateAccount);
            Route("DELETE", "accounts/{id}", DeleteAccount);

            Route("POST", "sessions", Login, true);
            Route("POST", "sessions/oauth/mobile", LoginWithOAuth, true);
            Route("POST", "sessions/oauth", call => throw ServerError.NotAvailable("Browser OAuth flows are not available on this server"), true);
            Route("GET", "sessions/{app}", call => Reply.Json(new JArray(Select(OwnSessions(call), call))));
            Route("GET", "sessions/{app}/{id}", call => Reply.Json(new JArray(Select(OwnSessions(call).Where(s => (string)s["id"] == call["id"]), call))));
            Route("DELETE", "sessions/{app}/{id}", Logout);
            // no operation is ever queued here (they come from the browser OAuth flows)
            Route("GET", "queued/{token}", call => throw ServerError.NotFound("queued-operation", "No queued operation " + call["token"]), true);
        }

        static JObject PublicAccount(JObject account)
        {
            var copy = (JObject)account.DeepClone();
            if ((bool?)copy["is_temporary"] != true) copy.Remove("password");
            return copy;
        }

        JObject NewAccount(string email, string password, string fullname, bool temporary)
        {
            var account = new JObject
            {
                ["id"] = ServerCall.NewId(), ["email_address"] = email, ["password"] = password, ["fullname"] = fullname,
                ["is_temporary"] = temporary, ["created"] = ServerCall.Now()
            };
            accounts.Add(account);
            return account;
        }

        // returned with its generated credentials, in an array
        Reply CreateTemporaryAccount(ServerCall call)
        {
            string domain = call.Body is JObject o ? (string)o["domain"] : null;
            string id = ServerCall.NewId();
            var account = NewAccount("tmp-" + id.Substring(0, 12) + "@" + (string.IsNullOrEmpty(domain) ? "tmp.playlive" : domain), ServerCall.NewId(), null, true);
            return Reply.Created(new JArray(PublicAccount(account)));
        }

        Reply CreateAccount(ServerCall call)
        {
            string email = call.Required("email_address");
            string password = call.Required("password");
            if (accounts.Any(a => string.Equals((string)a["email_address"], email, StringComparison.OrdinalIgnoreCase)))
                throw ServerError.Invalid("email-address-taken", "An account with " + email + " exists");
            return Reply.Created(PublicAccount(NewAccount(email, password, (string)call.Json["fullname"], false)));
        }

        JObject OwnAccount(ServerCall call, string id)
        {
            if (id != call.AccountId) throw ServerError.Session(403, "not-your-account", "Account " + id + " is not the session's");
            return accounts.First(a => (string)a["id"] == id);
        }

        Reply UpdateAccount(ServerCall call)
        {
            var account = OwnAccount(call, call["id"]);
            foreach (var field in new[] { "email_address", "password", "fullname" })
                if (call.Json[field] != null) account[field] = call.Json[field];
            return Reply.Json(PublicAccount(account));
        }

        Reply DeleteAccount(ServerCall call)
        {
            var account = OwnAccount(call, call["id"]);
            accounts.Remove(account);
            foreach (var id in sessions.Where(s => (string)s.Value["account_id"] == call.AccountId).Select(s => s.Key).ToList()) sessions.Remove(id);
            return Reply.NoContent();
        }

        JObject OpenSession(string accountId, string applicationId)
        {
            if (applicationId != ApplicationId) throw ServerError.NotFound("application", "No application " + applicationId);
            var session = new JObject { ["id"] = ServerCall.NewId(), ["account_id"] = accountId, ["application_id"] = applicationId, ["created"] = ServerCall.Now() };
            sessions[(string)session["id"]] = session;
            return session;
        }

        Reply Login(ServerCall call)
        {
            string email = call.Required("email_address");
            string password = call.Required("password");
            var account = accounts.FirstOrDefault(a => string.Equals((string)a["email_address"], email, StringComparison.OrdinalIgnoreCase));
            if (account == null || (string)account["password"] != password)
                throw ServerError.Invalid("credentials", "Wrong email address or password");
            return Reply.Created(OpenSession((string)account["id"], call.Required("application_id")));
        }

        // the token is taken as valid; a new account when auto_create_account is set
        Reply LoginWithOAuth(ServerCall call)
        {
            string provider = call.Required("provider_name"), user = call.Required("user_id");
            call.Required("access_token");
            string app = call.Required("application_id");
            var link = oauthAccounts.FirstOrDefault(o => (string)o["provider_name"] == provider && (string)o["user_id"] == user);
            if (link == null)
            {
                if ((bool?)call.Json["auto_create_account"] != true)
                    throw ServerError.NotFound("oauth-account", "No account linked to " + provider + " user " + user);
                link = NewOAuthAccount(provider, user, (string)NewAccount(null, null, null, false)["id"], app);
            }
            return Reply.Created(OpenSession((string)link["account_id"], app));
        }

        JObject NewOAuthAccount(string provider, string user, string accountId, string app)
        {
            var link = new JObject
            {
                ["id"] = ServerCall.NewId(), ["application_id"] = app, ["provider_name"] = provider, ["user_id"] = user,
                ["account_id"] = accountId, ["created"] = ServerCall.Now()
            };
            oauthAccounts.Add(link);
            return link;
        }

        Reply LinkOAuthAccount(ServerCall call)
        {
            string provider = call.Required("provider_name"), user = call.Required("user_id");
            call.Required("access_token");
            var link = oauthAccounts.FirstOrDefault(o => (string)o["provider_name"] == provider && (string)o["user_id"] == user);
            if (link != null && (string)link["account_id"] != call.AccountId)
                throw ServerError.Invalid("user-id-used", provider + " user " + user + " is linked to another account");
            return Reply.Created(link ?? NewOAuthAccount(provider, user, call.AccountId, call.AppId));
        }

        Reply UnlinkOAuthAccount(ServerCall call)
        {
            var link = oauthAccounts.FirstOrDefault(o => (string)o["provider_name"] == call["provider"] && (string)o["account_id"] == call.AccountId);
            if (link == null) throw ServerError.NotFound("oauth-account", "No " + call["provider"] + " account linked");
            oauthAccounts.Remove(link);
            return Reply.Json(link);
        }

        System.Collections.Generic.IEnumerable<JObject> OwnSessions(ServerCall call)
        {
            return sessions.Values.Where(s => (string)s["account_id"] == call.AccountId).ToList();
        }

        Reply Logout(ServerCall call)
        {
            if (!OwnSessions(call).Any(s => (string)s["id"] == call["id"])) throw ServerError.NotFound("session", "No session " + call["id"]);
            sessions.Remove(call["id"]);
            return Reply.NoContent();
        }
    }
}
