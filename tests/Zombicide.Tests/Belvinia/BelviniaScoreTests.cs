using System.Linq;
using Belvinia;
using Belvinia.Entities;
using Belvinia.Services;
using Xunit;

namespace Zombicide.Tests.BelviniaLibrary
{
    [Collection("Engine")]
    public class BelviniaScoreTests : BelviniaTest
    {
        [Fact]
        public void LeaderboardsKeepTheBestScoreOfEachProfileRanked()
        {
            Server.AddLeaderboard("weekly");
            var boards = LeaderboardsService.Instance;
            NewPlayer("ann");
            Await<Leaderboard>((ok, fail) => boards.GetSingleByName("weekly", ok, fail, true));
            Await<Score>((ok, fail) => boards.SubmitScore(900, ok, fail));
            Profile bob = NewPlayer("bob");
            Assert.Equal(1, Await<Score>((ok, fail) => boards.SubmitScore(1200, ok, fail)).rank);
            Score kept = Await<Score>((ok, fail) => boards.SubmitScore(500, ok, fail));
            Assert.Equal(1200, kept.value);

            Score<TemplatedProfile>[] ranking = Await<Score<TemplatedProfile>[]>((ok, fail) => boards.GetScores<TemplatedProfile>(ok, fail, 10, 0, new[] { "name" }));
            Assert.Equal(new[] { "bob:1200:1", "ann:900:2" }, ranking.Select(s => s.profile.name + ":" + s.value + ":" + s.rank));
            Assert.Equal(2u, Await<uint>((ok, fail) => boards.Count(ok, fail)));
            Assert.Equal(bob.id, Await<Score>((ok, fail) => boards.GetMyScore(ok, fail)).profile_id);

            Await((ok, fail) => boards.DeleteScore(ok, fail));
            Assert.Equal(0, Await<Score>((ok, fail) => boards.GetMyScore(ok, fail)).value);
            Fails<UndefinedObjectException>((ok, fail) => boards.GetSingleByName("monthly", b => ok(), fail));
        }

        [Fact]
        public void LeaguesGroupProfilesByTheirRating()
        {
            Server.AddResource(@"{'label':'leagues','resource_type':'LeaguesConfiguration','content':{'rating_property_name':'level','leagues':[
                {'name':'bronze','min_rating':0,'max_rating':4,'reward':[{'rank_range_start':1,'rank_range_end':1,'items':{'gold':100}}]},
                {'name':'silver','min_rating':5,'max_rating':9}]}}");
            var leagues = LeagueService.Instance;
            string app = Server.ApplicationId;
            Profile ann = NewPlayer("ann");
            Await<Score>((ok, fail) => leagues.SubmitScore(ann.id, app, 40, ok, fail));
            Profile bob = NewPlayer("bob");
            Assert.Equal(1, Await<Score>((ok, fail) => leagues.SubmitScore(bob.id, app, 70, ok, fail)).rank);

            Score[] bronze = Await<Score[]>((ok, fail) => leagues.ViewLeagueScores(bob.id, app, ok, fail));
            Assert.Equal(new[] { bob.id, ann.id }, bronze.Select(s => s.profile_id));
            LeagueInfo info = Await<LeagueInfo>((ok, fail) => leagues.GetLeagueInfo(bob.id, app, ok, fail));
            Assert.Equal("bronze", info.name);
            Assert.Equal(100u, info.properties.rewards.Single().items["gold"]);

            Profile cid = NewPlayer("cid");
            Await((ok, fail) => ProfilesService.Instance.Update(new Profile { properties = new System.Collections.Generic.Dictionary<string, object> { ["level"] = 12 } }, fail, ok));
            var error = Fails<InvalidOperationException>((ok, fail) => leagues.SubmitScore(cid.id, app, 10, s => ok(), fail));
            Assert.Equal("/invalid-operation/not-qualified", error.Type);
            Fails<BaseException>((ok, fail) => leagues.GetLeagueInfo(cid.id, app, i => ok(), fail));
            Fails<UndefinedObjectException>((ok, fail) => leagues.GetLeagueInfo(System.Guid.NewGuid().ToString("N"), app, i => ok(), fail));
        }
    }
}
