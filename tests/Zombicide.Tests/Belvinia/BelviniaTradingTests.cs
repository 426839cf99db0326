using System.Collections.Generic;
using System.Linq;
using Belvinia;
using InvalidOperationException = Belvinia.InvalidOperationException;
using Belvinia.Entities;
using Belvinia.Services;
using Xunit;

namespace Zombicide.Tests.BelviniaLibrary
{
    [Collection("Engine")]
    public class BelviniaTradingTests : BelviniaTest
    {
        [Fact]
        public void BuyingThroughRelationsAppliesThePriceAndIsATransaction()
        {
            NewPlayer("bob");
            var shop = TransactionService.Instance;
            Fails<InvalidArgumentException>((ok, fail) => shop.BuyItem("sword", new Price { ["gold"] = 1 }, t => ok(), fail));
            Fails<InvalidOperationException>((ok, fail) => shop.BuyItem("sword", new Price { ["gems"] = 2 }, t => ok(), fail, 6));

            BuyTransaction bought = Await<BuyTransaction>((ok, fail) => shop.BuyItem("sword", new Price { ["gold"] = 30 }, ok, fail, 3));
            Assert.Equal("success", bought.properties.status);
            Assert.Equal(3, bought.properties.quantity);
            Await<BuyTransaction>((ok, fail) => shop.BuyPackage("starter_pack", new Price { ["gems"] = 5 }, ok, fail));
            Assert.Equal(new Dictionary<string, uint> { ["gems"] = 5, ["gold"] = 60, ["sword"] = 4 }, MyInventory());

            Transaction[] history = Await<Transaction[]>((ok, fail) => shop.GetMyTransactions(ok, fail));
            Assert.Equal(new[] { "sword", "starter_pack" }, history.Select(t => (string)((Dictionary<string, object>)t.Data["properties"])["purchasable_label"]));
        }

        [Fact]
        public void PeriodicRewardsAreClaimedOncePerPeriodInAStreak()
        {
            Server.AddResource("{'label':'daily_reward','resource_type':'PeriodicRewardSettings','content':{'rewards':[{'gold':10},{'gold':20}]}}");
            Server.AddResource("{'label':'hourly_reward','resource_type':'PeriodicRewardSettings','content':{'rewards':[{'gems':1}]}}");
            NewPlayer("bob");
            var rewards = PeriodicRewardService.Instance;

            PeriodicReward daily = Await<PeriodicReward>((ok, fail) => rewards.GetDailyReward(ok, fail));
            Assert.Equal(10u, daily.properties.reward["gold"]);
            Assert.Equal(1, Await<int>((ok, fail) => rewards.GetDailyRewardProgress(ok, fail)));
            PeriodicRewardResetInfo reset = Await<PeriodicRewardResetInfo>((ok, fail) => rewards.GetDailyRewardResetTime(ok, fail));
            Assert.True(reset.reset_time > reset.current_time && reset.reset_time <= reset.current_time.AddDays(1));
            Fails<InvalidOperationException>((ok, fail) => DailyRewardService.Instance.GetDailyReward(r => ok(), fail));

            Await<PeriodicReward>((ok, fail) => rewards.GetHourlyReward(ok, fail));
            Assert.Equal(new Dictionary<string, uint> { ["gems"] = 11, ["gold"] = 110 }, MyInventory());
        }

        [Fact]
        public void AchievementsRewardOnceWhenTheRequirementIsReached()
        {
            Server.AddResource("{'label':'first_blood','resource_type':'Achievement','content':{'requirement':3,'reward':[{'label':'gems','quantity':5}]}}");
            NewPlayer("bob");
            var achievements = AchievementsService.Instance;

            Await((ok, fail) => achievements.Update(new AchievementProgress.ProgressCollection { ["first_blood"] = 2 }, fail, ok));
            Assert.Equal(10u, MyInventory()["gems"]);
            Await((ok, fail) => achievements.Update(new AchievementProgress.ProgressCollection { ["first_blood"] = 4 }, fail, ok));
            Await((ok, fail) => achievements.Update(new AchievementProgress.ProgressCollection { ["first_blood"] = 1 }, fail, ok));
            Assert.Equal(15u, MyInventory()["gems"]);

            AchievementProgress progress = Await<AchievementProgress>((ok, fail) => achievements.Get(ok, fail));
            Assert.Equal(4u, progress.Progress["first_blood"]);
            Fails<UndefinedObjectException>((ok, fail) => achievements.Update(new AchievementProgress.ProgressCollection { ["unknown"] = 1 }, fail, ok));
        }

        [Fact]
        public void MessageAttachmentsAreClaimedOnceByTheReceiver()
        {
            Profile ann = NewPlayer("ann");
            Profile bob = NewPlayer("bob");
            var messages = MessagesService.Instance;
            var gift = new Message
            {
                destination = ann.id,
                body = "A gift",
                properties = new Dictionary<string, object> { ["attachment"] = new Dictionary<string, object> { ["gems"] = 3 } }
            };
            Message sent = Await<Message>((ok, fail) => messages.Create(gift, ok, fail));
            Assert.Equal(bob.id, sent.sender);
            Await<Message>((ok, fail) => messages.Create(bob.id, "Note to self", ok, fail));

            Await<Session>((ok, fail) => SessionsService.Instance.Login(new LoginData { email_address = "ann@example.com", password = "pw" }, ok, fail));
            ProfilesService.Instance.CurrentProfile = ann;
            Message[] inbox = Await<Message[]>((ok, fail) => messages.GetMyMessages(ok, fail));
            Message received = Assert.Single(inbox);
            Assert.Equal("A gift", received.body);

            Await((ok, fail) => messages.ReceiveAttachment(received, ann.id, ok, fail));
            Fails<InvalidOperationException>((ok, fail) => messages.ReceiveAttachment(received, ann.id, ok, fail));
            Assert.Equal(13u, MyInventory()["gems"]);
        }

        [Fact]
        public void InAppPurchasesAddThePackageOnceBought()
        {
            Server.AddResource("{'label':'gem_pack','resource_type':'IAPPackage','content':{'store_id':'com.game.gems','added_value':[{'label':'gems','quantity':100}]}}");
            NewPlayer("bob");
            var iap = IAPService.Instance;
            iap.StoreName = IAPProviders.Apple;

            IAPTransaction started = Await<IAPTransaction>((ok, fail) => iap.Start("com.game.gems", ok, fail));
            Assert.Equal("started", started.properties.status);
            Fails<InvalidArgumentException>((ok, fail) => iap.Validate("receipt-data", ok, started.id, fail));
            Server.AcceptReceipt("receipt-data");
            Await((ok, fail) => iap.Validate("receipt-data", ok, started.id, fail));
            IAPTransaction bought = Await<IAPTransaction>((ok, fail) => iap.Buy(started.id, "receipt-data", "0.99", ok, fail));
            Assert.Equal("success", bought.properties.status);
            Assert.Equal("0.99", bought.properties.price_real);
            Fails<InvalidOperationException>((ok, fail) => iap.Buy(started.id, "receipt-data", "0.99", t => ok(), fail));
            Assert.Equal(110u, MyInventory()["gems"]);
        }
    }
}
