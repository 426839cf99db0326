/*
 * Checks how the Belvinia communication layer behaves on failures: retrying on a fallback server,
 * turning error replies into exception types, retrying busy replies up to a limit and renewing a
 * rejected session.
 */
using System;
using Belvinia;
using InvalidOperationException = Belvinia.InvalidOperationException;
using Belvinia.Entities;
using Belvinia.Services;
using PlayliveServer.StandIn;
using Xunit;

namespace Zombicide.Tests.BelviniaLibrary
{
    [Collection("Engine")]
    public class BelviniaCommunicationTests : BelviniaTest
    {
        [Fact]
        public void WithoutReplyRequestsAreRetriedOnTheFallbackUrl()
        {
            NewPlayer("bob");
            // The main URI gets a free port that nothing listens on, so the first request fails
            // there and is sent again to the fallback, which is the real test server. After that,
            // UseFallbackUri is expected to stay on.
            Settings.BaseUris[Settings.CurrentServerInstanceType] = new Uri("http://127.0.0.1:" + PlayliveStandInServer.FreePort());
            Settings.FallbackUri = Server.BaseUri;

            Assert.Equal(100u, MyInventory()["gold"]);
            Assert.True(Settings.UseFallbackUri);
            Assert.Equal(10u, MyInventory()["gems"]);

            // With the fallback also dead and switched off, the request has nowhere to go.
            Settings.FallbackUri = new Uri("http://127.0.0.1:" + PlayliveStandInServer.FreePort());
            Settings.UseFallbackUri = false;
            Fails<ServerUnreachableException>((ok, fail) => InventoryService.Instance.GetMyInventory(i => ok(), fail));
        }

        [Fact]
        public void ErrorRepliesBecomeTheirExceptionKind()
        {
            NewPlayer("bob");
            var error = Fails<UndefinedObjectException>((ok, fail) => InventoryService.Instance.GetProfileInventory(new string('a', 32), i => ok(), fail));
            Assert.Equal("/undefined-object/profile", error.Type);
            Assert.Equal(404u, error.StatusCode);

            // Expected mapping: a JSON type under /invalid-operation/ gives an invalid operation,
            // a non-JSON 503 body gives busy, and an empty 401 gives an illegal session. Any other
            // unreadable body, here with 502, gives an internal error.
            Assert.IsType<InvalidOperationException>(BaseException.FromRawJSONError("{\"type\":\"/invalid-operation/x\",\"title\":\"X\"}", 400));
            Assert.IsType<ServerIsBusyException>(BaseException.FromRawJSONError("<html>busy</html>", 503));
            Assert.IsType<IllegalSessionException>(BaseException.FromRawJSONError("", 401));
            Assert.IsType<InternalServerError>(BaseException.FromRawJSONError("oops", 502));
        }

        [Fact]
        public void BusyRepliesAreRetriedUpToTheLimit()
        {
            NewPlayer("bob");
            Server.BusyReplies = 3;
            Assert.Equal(100u, MyInventory()["gold"]);
            Assert.Equal(0, Server.BusyReplies);

            // This is two more busy replies than the retry limit, so the last retry still gets a
            // busy reply.
            Server.BusyReplies = CommunicationModule.SERVER_BUSY_MAX_RETRY_COUNT + 2;
            Fails<ServerIsBusyException>((ok, fail) => InventoryService.Instance.GetMyInventory(i => ok(), fail));
        }

        [Fact]
        public void IllegalSessionsAreRenewedWhenAllowed()
        {
            NewPlayer("bob");
            var sessions = SessionsService.Instance;
            Session good = sessions.CurrentSession;
            sessions.CurrentSession = new Session { id = new string('f', 32), application_id = good.application_id, account_id = good.account_id };
            Fails<IllegalSessionException>((ok, fail) => InventoryService.Instance.GetMyInventory(i => ok(), fail));

            Settings.UseAutomaticSessionRenewal = true;
            Assert.Equal(100u, MyInventory()["gold"]);
            Assert.NotEqual(good.id, sessions.CurrentSession.id);
            Assert.Equal(good.account_id, sessions.CurrentSession.account_id);
        }
    }
}
