/*
 * Runs one player through calls to each Belvinia service against the test server, checking the
 * reply each call hands back. Resources, a leaderboard and a topic are registered on the server
 * first, then two players are created. Each call goes through Await or Fails, which pass the
 * service a success callback and a failure callback and check which one the call ends in. The
 * steps share one session and inventory, so later assertions depend on earlier ones.
 */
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
    public class BelviniaCallsTests : BelviniaTest
    {
        [Fact]
        public void EachServiceSendsItsCallAndReadsTheReply()
        {
            Server.AddResource("{'label':'daily_reward','resource_type':'PeriodicRewardSettings','content':{'rewards':[{'gold':10}]}}");
            Server.AddResource("{'label':'first_blood','resource_type':'Achievement','content':{'requirement':1,'reward':[{'label':'gems','quantity':5}]}}");
            Server.AddResource("{'label':'gem_pack','resource_type':'IAPPackage','content':{'store_id':'com.game.gems','added_value':[{'label':'gems','quantity':100}]}}");
            Server.AddResource("{'label':'leagues','resource_type':'LeaguesConfiguration','content':{'rating_property_name':'level','leagues':[{'name':'bronze','min_rating':0,'max_rating':4}]}}");
            Server.AddLeaderboard("weekly");
            string news = Server.AddTopic("news");
            string app = Server.ApplicationId;
            Profile ann = NewPlayer("ann");
            Profile bob = NewPlayer("bob");
            // Bob was created last and is the current profile, so every later call acts as bob,
            // with ann only as a target.
            Assert.Equal(bob.id, ProfilesService.Instance.CurrentProfile.id);

            Await<bool>((ok, fail) => InventoryService.Instance.AddItemToMyInventory("gold", 5, ok, fail));
            BuyTransaction bought = Await<BuyTransaction>((ok, fail) => TransactionService.Instance.BuyItem("sword", new Price { ["gold"] = 30 }, ok, fail));
            Assert.Equal("success", bought.properties.status);
            Assert.Equal(10u, Await<PeriodicReward>((ok, fail) => PeriodicRewardService.Instance.GetDailyReward(ok, fail)).properties.reward["gold"]);
            // Update takes the failure callback before the success one, unlike the other services
            // here.
            Await((ok, fail) => AchievementsService.Instance.Update(new AchievementProgress.ProgressCollection { ["first_blood"] = 1 }, fail, ok));
            // These totals build on bob's starting inventory plus the changes above: 5 gold added,
            // 30 gold spent on the sword, 10 gold from the daily reward and 5 gems from the
            // achievement.
            Assert.Equal(new Dictionary<string, uint> { ["gems"] = 15, ["gold"] = 85, ["sword"] = 1 }, MyInventory());

            Message sent = Await<Message>((ok, fail) => MessagesService.Instance.Create(ann.id, "Hello", ok, fail));
            Assert.Equal(bob.id, sent.sender);
            FriendsManager.ResetInstance();
            Friend[] friends = Await<Friend[]>((ok, fail) => FriendsManager.Instance.AddMultiple(new[] { ann }.Select(p => p.id), ok, fail));
            Assert.Equal(ann.id, friends.Single().element_id);
            // SubmitScore and GetMyScore below name no leaderboard, so this fetch of "weekly"
            // comes before them.
            Await<Leaderboard>((ok, fail) => LeaderboardsService.Instance.GetSingleByName("weekly", ok, fail, true));
            Await<Score>((ok, fail) => LeaderboardsService.Instance.SubmitScore(900, ok, fail));
            Assert.Equal(900, Await<Score>((ok, fail) => LeaderboardsService.Instance.GetMyScore(ok, fail)).value);
            Await<Score>((ok, fail) => LeagueService.Instance.SubmitScore(bob.id, app, 40, ok, fail));
            Assert.Equal("bronze", Await<LeagueInfo>((ok, fail) => LeagueService.Instance.GetLeagueInfo(bob.id, app, ok, fail)).name);
            // An unknown random player id must end in UndefinedObjectException, and the lambda
            // drops the LeagueInfo because ok takes no argument.
            Fails<UndefinedObjectException>((ok, fail) => LeagueService.Instance.GetLeagueInfo(System.Guid.NewGuid().ToString("N"), app, i => ok(), fail));
            Await((ok, fail) => TopicsService.Instance.Subscribe(news, PushHelpers.CreateAPNSSettings("device-token"), ok, fail));
            Assert.Equal(new[] { news }, Await<string[]>((ok, fail) => TopicsService.Instance.GetMySubscribedTopics(ok, fail)));
            // The created state's action equals the name it was created with.
            Assert.Equal("level_complete", Await<State>((ok, fail) => ApplicationStatesService.Instance.Create("level_complete", new AppliedState(), ok, fail)).Data["action"]);
            Assert.Equal("Sword", Await<Item>((ok, fail) => ResourcesService.Instance.GetSingleByLabel<Item>("sword", ok, fail)).content.name);
            Assert.Equal("2.5.7", VersionUtils.ExtractServerVersion(Await<PlatformVersion>((ok, fail) => UtilsService.Instance.GetVersion(ok, fail))));

            // The store is set before Start, which then opens a transaction for the product id
            // registered earlier.
            IAPService.Instance.StoreName = IAPProviders.Apple;
            IAPTransaction started = Await<IAPTransaction>((ok, fail) => IAPService.Instance.Start("com.game.gems", ok, fail));
            // Validate takes the success callback before the transaction id, and a made-up receipt
            // is expected to fail with InvalidArgumentException.
            Fails<InvalidArgumentException>((ok, fail) => IAPService.Instance.Validate("receipt-data", ok, started.id, fail));

            Await((ok, fail) => SessionsService.Instance.Logout(ok, fail));
            Assert.Null(SessionsService.Instance.CurrentSession);
        }
    }
}
