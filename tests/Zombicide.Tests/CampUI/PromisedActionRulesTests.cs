/*
 * Runs a reconnect action twice in a row while the first run is pending, and reads the async
 * operation blocker both in between and after the run resolves. The second call is refused, and
 * the blocker is up only while the run is pending. Once resolved, the action is no longer marked
 * executed, so a further call is accepted without a refusal.
 */
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.UI.AsyncOperations;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class PromisedActionRulesTests
    {
        [Fact]
        public void PendingPromisedActionRefusesASecondExecutionAndBlocksTheUIUntilResolved()
        {
            TestPlayer.Boot();
            var blocker = Object.FindObjectOfType<UIAsyncOperationBlocker>().transform.Find("Blocker").gameObject;
            var reconnect = new GameObject("ReconnectButton").AddComponent<ReconnectProjectPromisedAction>();
            int resolved = 0, refused = 0;
            reconnect.OnResolvedEvent.AddListener(() => resolved++);
            reconnect.OnExecutionNotAllowedEvent.AddListener(() => refused++);

            reconnect.Execute();
            // Called before any frame runs, so the first execution is still pending and this one
            // raises the refusal event.
            reconnect.Execute();
            Runtime.RunFrame();
            var blockedWhilePending = blocker.activeSelf;
            Runtime.RunUntil(() => resolved > 0, 100);
            Runtime.RunFrame();

            Assert.True(blockedWhilePending);
            Assert.Equal(1, refused);
            Assert.Equal(1, resolved);
            Assert.False(reconnect.IsExecuted);
            Assert.False(blocker.activeSelf);
            reconnect.Execute();
            Assert.Equal(1, refused);
        }
    }
}
