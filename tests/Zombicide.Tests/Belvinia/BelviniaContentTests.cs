using System;
using System.Linq;
using Belvinia;
using Belvinia.Entities;
using Belvinia.Services;
using Xunit;

namespace Zombicide.Tests.BelviniaLibrary
{
    [Collection("Engine")]
    public class BelviniaContentTests : BelviniaTest
    {
        [Fact]
        public void ResourcesAreSelectedByTypeLabelAndVersion()
        {
            Server.AddResource("{'label':'sword','resource_type':'Item','version':2,'content':{'name':'Sharp sword','price':[{'gold':40}]}}");
            NewPlayer("bob");
            var catalog = ResourcesService.Instance;

            Item[] items = Await<Item[]>((ok, fail) => catalog.Get<Item>(new Criteria(), ok, fail, true));
            Assert.Equal(new[] { "gems", "gold", "sword" }, items.Select(i => i.label).OrderBy(l => l));
            Assert.Equal("Sword", items.Single(i => i.label == "sword").content.name);
            Item newest = Await<Item>((ok, fail) => catalog.GetSingleByLabel<Item>("sword", ok, fail));
            Assert.Equal(2, newest.version);
            Assert.Equal(40u, newest.Prices.Single()["gold"]);
            Item first = Await<Item>((ok, fail) => catalog.GetSingleByLabel<Item>("sword", ok, fail, 1, true));
            Assert.Equal(1, first.version);
            Assert.Equal(new[] { 1.0, 2.0 }, Await<double[]>((ok, fail) => catalog.GetVersions("sword", ok, fail)));
            Fails<UndefinedObjectException>((ok, fail) => catalog.GetSingleByLabel<Item>("shield", i => ok(), fail));
        }

        [Fact]
        public void ApplicationStatesAreRecordedPerAction()
        {
            NewPlayer("bob");
            var states = ApplicationStatesService.Instance;
            var applied = new AppliedState();
            applied.Data["level"] = 3;
            State recorded = Await<State>((ok, fail) => states.Create("level_complete", applied, ok, fail));
            Assert.Equal("level_complete", recorded.Data["action"]);

            State found = Await<State>((ok, fail) => states.GetSingleByID(recorded.ID, ok, fail));
            Assert.Equal(3L, found.Data["level"]);
        }

        [Fact]
        public void TopicsKeepTheirSubscribers()
        {
            string news = Server.AddTopic("news");
            Server.AddTopic("events");
            NewPlayer("bob");
            var topics = TopicsService.Instance;
            var criteria = new Criteria();
            criteria.Filters.AddSimpleValueFilter("name", "news");
            Topic topic = Assert.Single(Await<Topic[]>((ok, fail) => topics.Get(criteria, ok, fail)));
            Assert.Equal(news, topic.ID);

            PushSettings device = PushHelpers.CreateAPNSSettings("device-token");
            Await((ok, fail) => topics.Subscribe(news, device, ok, fail));
            Assert.Equal(new[] { news }, Await<string[]>((ok, fail) => topics.GetMySubscribedTopics(ok, fail)));
            Await((ok, fail) => topics.Unsubscribe(news, device, ok, fail));
            Assert.Empty(Await<string[]>((ok, fail) => topics.GetMySubscribedTopics(ok, fail)));
        }

        [Fact]
        public void UtilsGiveTheServerVersionAndTime()
        {
            var utils = UtilsService.Instance;
            PlatformVersion version = Await<PlatformVersion>((ok, fail) => utils.GetVersion(ok, fail));
            Assert.Equal("2.5.7", VersionUtils.ExtractServerVersion(version));
            Assert.True(VersionUtils.ServerSupportVersion(VersionUtils.ExtractServerVersion(version), Settings.APIVersion));

            DateTime time = Await<DateTime>((ok, fail) => utils.GetTime(ok, fail));
            Assert.InRange(time, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
        }
    }
}
