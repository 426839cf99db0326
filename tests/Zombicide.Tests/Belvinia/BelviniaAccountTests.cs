using System.Collections.Generic;
using System.Linq;
using Belvinia;
using Belvinia.Entities;
using Belvinia.Managers;
using Belvinia.Services;
using Xunit;

namespace Zombicide.Tests.BelviniaLibrary
{
    [Collection("Engine")]
    public class BelviniaAccountTests : BelviniaTest
    {
        [Fact]
        public void SessionsOpenOnRightCredentialsAndCloseOnLogout()
        {
            var sessions = SessionsService.Instance;
            Account account = Await<Account>((ok, fail) => AccountsService.Instance.Create(new Account { email_address = "ann@example.com", password = "pw" }, ok, fail));
            Fails<InvalidArgumentException>((ok, fail) => sessions.Login(new LoginData { email_address = "ann@example.com", password = "wrong" }, s => ok(), fail));

            Session session = Await<Session>((ok, fail) => sessions.Login(new LoginData { email_address = "ann@example.com", password = "pw" }, ok, fail));
            Assert.Equal(account.ID, session.account_id);
            Assert.Equal(Server.ApplicationId, session.application_id);
            Session found = Await<Session>((ok, fail) => sessions.GetSingleByID(session.id, ok));
            Assert.Equal(session.id, found.id);

            Await((ok, fail) => sessions.Logout(ok, fail));
            Assert.Null(sessions.CurrentSession);
            sessions.CurrentSession = session;
            Fails<IllegalSessionException>((ok, fail) => AccountsService.Instance.GetSingleByID(account.ID, a => ok(), fail));
        }

        [Fact]
        public void ProfilesStartFromTheirTemplateAndInventoriesCountWhatIsSent()
        {
            Profile profile = NewPlayer("bob");
            Assert.Equal(1L, profile.properties["level"]);
            Assert.Equal(new Dictionary<string, uint> { ["gems"] = 10, ["gold"] = 100 }, MyInventory());

            var inventory = InventoryService.Instance;
            var items = new Inventory.ItemsCollection { ["gold"] = 5, ["sword"] = 2 };
            Await<bool>((ok, fail) => inventory.AddItemsToMyInventory(items, ok, fail));
            Await<bool>((ok, fail) => inventory.RemoveItemFromMyInventory("sword", 1, ok, fail));
            Fails<InvalidOperationException>((ok, fail) => inventory.RemoveItemFromMyInventory("gems", 11, b => ok(), fail));
            Fails<UndefinedObjectException>((ok, fail) => inventory.AddItemToMyInventory("shield", 1, b => ok(), fail));
            Assert.Equal(new Dictionary<string, uint> { ["gems"] = 10, ["gold"] = 105, ["sword"] = 1 }, MyInventory());

            Await((ok, fail) => ProfilesService.Instance.Update(new Profile { properties = new Dictionary<string, object> { ["level"] = 4 } }, fail, ok));
            Profile[] mine = Await<Profile[]>((ok, fail) => ProfilesService.Instance.Get(ok, fail));
            Assert.Equal(4L, Assert.Single(mine).properties["level"]);
        }

        [Fact]
        public void SingleProfileGameManagerCreatesThenLogsIn()
        {
            var manager = new SingleProfileGameManager<TemplatedProfile>();
            Await((ok, fail) => manager.CreateNew("cid@example.com", "pw", "Cid", ok, fail));
            Assert.True(manager.IsAuthenticated);
            Assert.Equal("Player", manager.MyProfile.name);
            Assert.Equal(100u, manager.MyInventory["gold"]);
            string created = manager.MyProfile.id;

            var again = new SingleProfileGameManager<TemplatedProfile>();
            Await((ok, fail) => again.LogIn("cid@example.com", "pw", ok, fail));
            Assert.Equal(created, again.MyProfile.id);
        }

        [Fact]
        public void FriendsManagerKeepsTheFriendRelation()
        {
            Profile ann = NewPlayer("ann");
            Profile bob = NewPlayer("bob");
            var friends = new FriendsManager();

            Friend added = Await<Friend>((ok, fail) => friends.Add(ann.id, ok, fail));
            Assert.Equal(ann.id, added.element_id);
            Friend[] list = Await<Friend[]>((ok, fail) => friends.Get(ok, fail));
            Assert.Equal(new[] { bob.id, ann.id }, list.Select(f => f.element_id));

            Await((ok, fail) => friends.Remove(ann.id, ok, fail));
            list = Await<Friend[]>((ok, fail) => new FriendsManager().Get(ok, fail));
            Assert.Equal(new[] { bob.id }, list.Select(f => f.element_id));
        }
    }
}
