using System.Linq;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Buildings;
using Selrolor.Zombicide.UI.Missions;
using Selrolor.Zombicide.UI.Team;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class ChapterMissionTeamTests
    {
        [Fact]
        public void ChapterShowsItsNextMissionWhoseTeamButtonDefinesTheTeamOfHeldSurvivors()
        {
            var data = CampScreensTests.Boot();
            var chapter = data.Chapters.GetChaptersOfType(ConstantsChapters.Group.story).First();
            chapter.Missions[0].CompleteMission().Done();
            Runtime.RunUntil(() => chapter.Missions[0].IsMissionPassed, 100);
            var open = new GameObject("ChapterItem").AddComponent<UIChapterOpenScreenAction>();
            open.Data = chapter;
            var manager = UIWindowsManager.Instance;

            open.Execute();
            CampScreensTests.Click(manager.GetWindow(UIWindowID.mission_list), "MissionButton");
            var profile = manager.GetWindow(UIWindowID.mission_profile);
            CampScreensTests.Click(profile, "TeamButton");
            Runtime.RunFrame();

            var mission = chapter.Missions[1];
            Assert.Same(mission, profile.GetComponentInChildren<UIMissionDefineTeamAction>(true).Data);
            Assert.True(manager.IsOpened(UIWindowID.mission_team_selection));
            var start = manager.GetWindow(UIWindowID.mission_team_selection).GetComponentInChildren<UITeamReadyToStartAvailability>();
            Assert.Same(mission, start.Data);
            // the second mission takes two survivors and the player holds Doug only: the team is short, not startable
            Assert.Equal(2, mission.StaticInfo.CharactersCount);
            Assert.Equal(new[] { data.Characters["ch_doug"] }, data.Team.Members);
            Assert.False(start.IsAvailable);
        }
    }
}
