// Example of Belvinia, the Playlive REST client library: starts the stand-in Playlive server, points the Controller's
// ServerUrl at it and, through Belvinia's own services, logs in, reads and changes the inventory, buys through relations,
// claims a daily reward, submits scores and reads a leaderboard; then shows the error path of a wrong session.
// Run: dotnet run --project examples/BelviniaExample
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Belvinia;
using Belvinia.Entities;
using Belvinia.Services;
using PlayliveServer.StandIn;
using UnityEngine;
using UnityEngine.StandIn;
using ItemsCollection = Belvinia.Entities.Inventory.ItemsCollection;

namespace BelviniaExample
{
    public static class Program
    {
        public static int Main()
        {
            // Each run gets a new folder named with a 32-digit hex Guid, which is passed to
            // Runtime.Reset together with a "persistent" folder inside it.
            string folder = Path.Combine(Path.GetTempPath(), "belvinia-example-" + Guid.NewGuid().ToString("N"));
            Runtime.Reset(folder, Path.Combine(folder, "persistent"));
            // The using block stops and disposes the server even when Main returns from inside the
            // try.
            using (var server = new PlayliveStandInServer())
            {
                server.Start();
                Console.WriteLine("Stand-in Playlive server at " + server.BaseUri);
                SetUpContent(server);

                // the Controller as a scene would hold it, its ServerUrl pointing at the stand-in server
                var go = new GameObject("Playlive");
                go.SetActive(false);
                var controller = go.AddComponent<Controller>();
                controller.ServerUrl = server.BaseUri.ToString();
                controller.FallbackServerUrl = server.BaseUri.ToString();
                controller.ServerApplicationID = server.ApplicationId;
                go.SetActive(true);

                // Any exception from the run is printed and turns into exit code 1; a complete run
                // returns 0.
                try
                {
                    Run();
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine("FAILED: " + e);
                    return 1;
                }
            }
        }

        static void SetUpContent(PlayliveStandInServer server)
        {
            // The resource JSON uses single quotes. With these resources, a new profile starts at
            // level 1 with 100 gold, a sword costs 30 gold and the daily rewards are 10 and 20
            // gold.
            server.AddResource("{'label':'gold','resource_type':'Currency','content':{'name':'Gold'}}");
            server.AddResource("{'label':'sword','resource_type':'Item','content':{'name':'Sword','price':[{'gold':30}]}}");
            server.AddResource("{'label':'PT_STANDARD','resource_type':'ProfileTemplate','content':{'properties':{'level':1},'inventory':{'gold':100}}}");
            server.AddResource("{'label':'daily_reward','resource_type':'PeriodicRewardSettings','content':{'rewards':[{'gold':10},{'gold':20}]}}");
            server.AddLeaderboard("weekly");
        }

        static void Run()
        {
            // another player first, so that the leaderboard has two entries
            NewPlayer("ann@example.com", "Ann");
            // The 900 score is submitted only from the success callback of GetSingleByName, so
            // "weekly" is looked up before it; the looked-up board itself is unused.
            Await<Score>("Ann's score", (ok, fail) => LeaderboardsService.Instance.GetSingleByName("weekly",
                board => LeaderboardsService.Instance.SubmitScore(900, ok, fail), fail, true));

            // Bob logs in after Ann, and everything below runs in Bob's session.
            Profile me = NewPlayer("bob@example.com", "Bob");
            Console.WriteLine("Profile {0}: level {1}", me.ID, me.properties["level"]);

            var inventory = InventoryService.Instance;
            // Expected gold along the way: 100 from the template, 150 after adding, 130 after
            // removing, and 70 after two swords at 30 each.
            PrintInventory("inventory from the template");
            Await<bool>("add", (ok, fail) => inventory.AddItemToMyInventory("gold", 50, ok, fail));
            PrintInventory("after adding 50 gold");
            Await<bool>("remove", (ok, fail) => inventory.RemoveItemFromMyInventory("gold", 20, ok, fail));
            PrintInventory("after removing 20 gold");

            BuyTransaction buy = Await<BuyTransaction>("buy", (ok, fail) =>
                TransactionService.Instance.BuyItem("sword", new Price { { "gold", 30 } }, ok, fail, 2));
            Console.WriteLine("Bought {0} x{1} for {2} gold each: {3}", buy.properties.purchasable_label, buy.properties.quantity,
                buy.properties.requested_price["gold"], buy.properties.status);
            PrintInventory("after buying 2 swords");

            DailyReward reward = Await<DailyReward>("daily reward", (ok, fail) => DailyRewardService.Instance.GetDailyReward(ok, fail));
            Console.WriteLine("Daily reward: {0}", string.Join(", ", reward.properties.reward.Select(r => r.Value + " " + r.Key)));
            PrintInventory("after the daily reward");
            // Expect only takes calls with a bool result, so the DailyReward is dropped with
            // ok(true). A second claim in the same run is expected to fail.
            Expect("claiming the daily reward again", (ok, fail) => DailyRewardService.Instance.GetDailyReward(r => ok(true), fail));

            Score score = Await<Score>("score", (ok, fail) => LeaderboardsService.Instance.SubmitScore(1200, ok, fail));
            Console.WriteLine("Submitted 1200: rank {0}", score.rank);
            Score<TemplatedProfile>[] ranking = Await<Score<TemplatedProfile>[]>("leaderboard", (ok, fail) =>
                LeaderboardsService.Instance.GetScores<TemplatedProfile>(ok, fail, 10, 0, new[] { "name" }));
            Console.WriteLine("Leaderboard 'weekly':");
            foreach (var s in ranking) Console.WriteLine("  {0}. {1} {2}", s.rank, s.profile.name, s.value);

            // a wrong session: the server refuses it and the client reports an IllegalSessionException
            var sessions = SessionsService.Instance;
            Session good = sessions.CurrentSession;
            // Only the id is wrong: the application and account ids are copied from the good
            // session.
            sessions.CurrentSession = new Session { id = new string('f', 32), application_id = good.application_id, account_id = good.account_id };
            Expect("reading the inventory with a wrong session", (ok, fail) => inventory.GetMyInventory(items => ok(true), fail));

            // with automatic renewal, the client logs in again with the last credentials and retries
            Settings.UseAutomaticSessionRenewal = true;
            // The flag is static, so renewal stays on for any call made after this.
            ItemsCollection items = Await<ItemsCollection>("renewal", (ok, fail) => inventory.GetMyInventory(ok, fail));
            // A session id different from the good session's id shows that a new session was
            // opened.
            Console.WriteLine("With session renewal: new session {0}, {1} gold", sessions.CurrentSession.id != good.id ? "opened" : "NOT opened", items["gold"]);
        }

        /// <summary>Creates an account, logs in and creates a profile from the PT_STANDARD template.</summary>
        static Profile NewPlayer(string email, string name)
        {
            // The account, login and profile calls run in this order, one after the other, so the
            // profile is created in the session that login opened.
            Account account = Await<Account>("account", (ok, fail) => AccountsService.Instance.Create(
                new Account { email_address = email, password = "secret", fullname = name }, ok, fail));
            Session session = Await<Session>("login", (ok, fail) => SessionsService.Instance.Login(
                new LoginData { email_address = email, password = "secret" }, ok, fail));
            Console.WriteLine("{0}: account {1}, session {2}", name, account.ID, session.ID);
            return Await<Profile>("profile", (ok, fail) => ProfilesService.Instance.Create<TemplatedProfile, Profile>(
                new TemplatedProfile { name = name, profile_template = "PT_STANDARD" }, ok, fail, true));
        }

        static void PrintInventory(string when)
        {
            ItemsCollection items = Await<ItemsCollection>("inventory", (ok, fail) => InventoryService.Instance.GetMyInventory(ok, fail));
            // The collection enumerates label and amount pairs, printed like "100 gold".
            Console.WriteLine("Inventory ({0}): {1}", when, string.Join(", ", items.Select(i => i.Value + " " + i.Key)));
        }

        /// <summary>Runs a call that must fail and prints the error the client reported.</summary>
        static void Expect(string what, Action<Action<bool>, Action<Exception>> start)
        {
            try
            {
                // A call that succeeds reaches the throw below; its InvalidProgramException is not
                // a BaseException, so it escapes to Main and the exit code is 1, as do timeouts
                // and other errors.
                Await(what, start);
                throw new InvalidProgramException(what + " did not fail");
            }
            catch (BaseException e)
            {
                Console.WriteLine("Error {0}: {1} ({2}, HTTP {3})", what, e.GetType().Name, e.Message, e.StatusCode);
            }
        }

        /// <summary>Starts a call and runs frames of the Unity stand-in until it calls back; its error is thrown.</summary>
        static T Await<T>(string what, Action<Action<T>, Action<Exception>> start)
        {
            bool done = false;
            T result = default(T);
            Exception error = null;
            // The callbacks set done through the closures, so a call that answers at once also
            // ends the wait before the loop starts.
            start(r => { result = r; done = true; }, e => { error = e; done = true; });
            var watch = Stopwatch.StartNew();
            while (!done)
            {
                // After 20 seconds without a callback, a TimeoutException with the call's label is
                // thrown.
                if (watch.Elapsed > TimeSpan.FromSeconds(20)) throw new TimeoutException(what);
                // Callbacks arrive only while frames run, so the loop keeps running frames and
                // sleeps 1 ms between them instead of spinning.
                Runtime.RunFrame();
                Thread.Sleep(1);
            }
            // A failure callback's exception is rethrown here, so the caller sees it as an
            // ordinary exception.
            if (error != null) throw error;
            return result;
        }
    }
}
