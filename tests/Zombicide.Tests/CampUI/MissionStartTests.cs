/*
 * Walks the camp screens from the first story chapter to its mission's team selection and presses
 * Start, then waits until the board setup object exists and reports itself set up. It checks that
 * the load action on the team selection carried the chapter's first mission. It also checks that
 * the board was set up with that mission's id.
 */
using System.Linq;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Missions;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class MissionStartTests
    {
        [Fact]
        public void TeamSelectionStartLoadsTheBoardWithTheMissionSetUp()
        {
            var data = TestPlayer.Boot();
            var chapter = data.Chapters.GetChaptersOfType(ConstantsChapters.Group.story).First();
            var manager = UIWindowsManager.Instance;
            CampScreensTests.Click(manager.GetWindow(UIWindowID.camp), "ChapterButton");
            CampScreensTests.Click(manager.GetWindow(UIWindowID.mission_list), "MissionButton");
            CampScreensTests.Click(manager.GetWindow(UIWindowID.mission_profile), "TeamButton");
            Runtime.RunFrame();
            var selection = manager.GetWindow(UIWindowID.mission_team_selection);
            // Passing true also finds the action while it sits on an inactive object.
            var load = selection.GetComponentInChildren<UIMissionLoadBoardAction>(true);

            CampScreensTests.Click(selection, "Start");
            // FindObjectOfType returns null until the setup object exists, so it is checked before
            // IsSetUp is read.
            Runtime.RunUntil(() => Object.FindObjectOfType<BoardGameSetuper>() != null && Object.FindObjectOfType<BoardGameSetuper>().IsSetUp, 200);

            var mission = chapter.Missions[0];
            Assert.Same(mission, load.Data);
            var setuper = Object.FindObjectOfType<BoardGameSetuper>();
            Assert.Equal(((IId)mission).Id, setuper.MissionId);
            Assert.True(setuper.IsSetUp);
        }
    }
}
