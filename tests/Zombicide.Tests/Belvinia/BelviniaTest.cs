/*
 * Base class of the Belvinia tests. Each test instance gets its own temp folder and a running test
 * server seeded with two currencies, an item, an item package and the PT_STANDARD profile
 * template. It also clears the library's static settings and the current session and profile, and
 * adds a Controller pointed at the server. Dispose stops the server and removes the folder. The
 * Await helpers make the library's callback calls blocking by running frames until a callback
 * fires.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Belvinia;
using Belvinia.Entities;
using Belvinia.Services;
using PlayliveServer.StandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.BelviniaLibrary
{
    public abstract class BelviniaTest : IDisposable
    {
        protected readonly PlayliveStandInServer Server = new PlayliveStandInServer();
        readonly string folder = Path.Combine(Path.GetTempPath(), "belvinia-tests-" + Guid.NewGuid().ToString("N"));

        protected BelviniaTest()
        {
            Runtime.Reset(folder, Path.Combine(folder, "persistent"));
            Server.Start();
            Server.AddResource("{'label':'gold','resource_type':'Currency'}");
            Server.AddResource("{'label':'gems','resource_type':'Currency'}");
            Server.AddResource("{'label':'sword','resource_type':'Item','content':{'name':'Sword','price':[{'gold':30},{'gems':2}]}}");
            Server.AddResource("{'label':'starter_pack','resource_type':'ItemPackage','content':{'price':[{'gems':5}],'items':[{'label':'sword','quantity':1},{'label':'gold','quantity':50}]}}");
            Server.AddResource("{'label':'PT_STANDARD','resource_type':'ProfileTemplate','content':{'properties':{'level':1},'inventory':{'gold':100,'gems':10}}}");

            // These are static and other tests change them, so each test starts from the same
            // values.
            Settings.UseFallbackUri = false;
            Settings.FallbackUri = null;
            Settings.UseAutomaticSessionRenewal = false;
            SessionsService.Instance.CurrentSession = null;
            ProfilesService.Instance.CurrentProfile = null;

            var go = new GameObject("Playlive");
            // The object stays inactive until the Controller has its server URLs and application
            // id.
            go.SetActive(false);
            var controller = go.AddComponent<Controller>();
            controller.ServerUrl = Server.BaseUri.OriginalString;
            controller.FallbackServerUrl = Server.BaseUri.OriginalString;
            controller.ServerApplicationID = Server.ApplicationId;
            go.SetActive(true);
        }

        public void Dispose()
        {
            Server.Stop();
            // An IOException on delete is ignored, which leaves the folder behind rather than
            // failing the test.
            try { Directory.Delete(folder, true); }
            catch (IOException) { }
        }

        // From PT_STANDARD (100 gold, 10 gems), the profile now current
        protected Profile NewPlayer(string name)
        {
            string email = name + "@example.com";
            Await<Account>((ok, fail) => AccountsService.Instance.Create(new Account { email_address = email, password = "pw", fullname = name }, ok, fail));
            Await<Session>((ok, fail) => SessionsService.Instance.Login(new LoginData { email_address = email, password = "pw" }, ok, fail));
            return Await<Profile>((ok, fail) => ProfilesService.Instance.Create<TemplatedProfile, Profile>(
                new TemplatedProfile { name = name, profile_template = "PT_STANDARD" }, ok, fail, true));
        }

        protected Inventory.ItemsCollection MyInventory()
        {
            return Await<Inventory.ItemsCollection>((ok, fail) => InventoryService.Instance.GetMyInventory(ok, fail));
        }

        /// <summary>
        /// The loop calls Runtime.RunFrame and sleeps 1 ms at a time until either callback sets
        /// done, giving up after 30 s with a TimeoutException. A callback fired inside start itself
        /// skips the loop. A failure is rethrown as the same exception object, which Fails relies
        /// on.
        /// </summary>
        protected static T Await<T>(Action<Action<T>, Action<Exception>> start)
        {
            bool done = false;
            T result = default(T);
            Exception error = null;
            start(r => { result = r; done = true; }, e => { error = e; done = true; });
            var watch = Stopwatch.StartNew();
            while (!done)
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(30)) throw new TimeoutException("No callback");
                Runtime.RunFrame();
                Thread.Sleep(1);
            }
            if (error != null) throw error;
            return result;
        }

        protected static void Await(Action<Action, Action<Exception>> start)
        {
            Await<bool>((ok, fail) => start(() => ok(true), fail));
        }

        /// <summary>
        /// xUnit's Assert.Throws wants the exact type, so a subclass of TException thrown by the
        /// service fails the test.
        /// </summary>
        protected static TException Fails<TException>(Action<Action, Action<Exception>> start) where TException : Exception
        {
            return Assert.Throws<TException>(() => Await(start));
        }
    }
}
