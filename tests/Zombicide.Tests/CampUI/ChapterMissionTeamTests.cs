/*
 * Drives the camp from a chapter to its next mission and the mission's team selection. It checks
 * which survivors form the team, when the team can start, and that starting loads the board with
 * that team. Character unlocks and hand changes are made through the backend between clicks. The
 * tests then wait for the UI and local storage to follow those changes.
 */
using System.Linq;
using System.Collections.Generic;
using GameAssets.Scripts.Backend.Characters;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Lists;
using Selrolor.Zombicide.UI.Missions;
using Selrolor.Zombicide.UI.Team;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class ChapterMissionTeamTests
    {
        [Fact]
        public void ChapterShowsItsNextMissionWhoseTeamButtonDefinesTheTeamOfHeldSurvivors()
        {
            var data = TestPlayer.Boot();
            var chapter = data.Chapters.GetChaptersOfType(ConstantsChapters.Group.story).First();
            // Completing the first mission makes the second one the chapter's next mission. The
            // wait is needed because completion resolves asynchronously.
            chapter.Missions[0].CompleteMission().Done();
            Runtime.RunUntil(() => chapter.Missions[0].IsMissionPassed, 100);
            var manager = UIWindowsManager.Instance;

            CampScreensTests.Click(manager.GetWindow(UIWindowID.camp), "ChapterButton");
            CampScreensTests.Click(manager.GetWindow(UIWindowID.mission_list), "MissionButton");
            var profile = manager.GetWindow(UIWindowID.mission_profile);
            CampScreensTests.Click(profile, "TeamButton");
            Runtime.RunFrame();

            var mission = chapter.Missions[1];
            // The define-team action is looked up with inactive objects included, to check which
            // mission it is bound to.
            Assert.Same(mission, profile.GetComponentInChildren<UIMissionDefineTeamAction>(true).Data);
            Assert.True(manager.IsOpened(UIWindowID.mission_team_selection));
            var start = manager.GetWindow(UIWindowID.mission_team_selection).GetComponentInChildren<UITeamReadyToStartAvailability>();
            Assert.Same(mission, start.Data);
            // the second mission takes two survivors and the player holds Doug only: the team is short, not startable
            Assert.Equal(2, mission.StaticInfo.CharactersCount);
            Assert.Equal(new[] { data.Characters["ch_doug"] }, data.Team.Members);
            Assert.False(start.IsAvailable);
            // The Start object is hidden while the team is not startable.
            Assert.False(start.transform.Find("Start").gameObject.activeSelf);

            // Amy unlocked: the team button makes the team of two, whose start is shown at once and loads the board with it
            CampScreensTests.Click(manager.GetWindow(UIWindowID.mission_team_selection), "CloseButton");
            BackendCharacterHelper.UnlockCharacter(ConstantsCharacters.Character.amy, Selrolor.Zombicide.Services.AmplitudeSDK.Events.AmplitudeContentUnlockReason.Bought, false).Done();
            CampScreensTests.Click(profile, "TeamButton");
            // No frame is run between the click and this check, so the start must be shown at
            // once.
            Assert.True(start.transform.Find("Start").gameObject.activeSelf);
            CampScreensTests.Click(start, "Start");
            // The board setup is found again on each step, as it only exists once the board scene
            // loads, and the wait lasts until it reports IsSetUp.
            Runtime.RunUntil(() => Object.FindObjectOfType<BoardGameSetuper>() != null && Object.FindObjectOfType<BoardGameSetuper>().IsSetUp, 200);
            // The board's characters follow the team's order: Doug, then Amy.
            Assert.Equal(new[] { "ch_doug", "ch_amy" }, Object.FindObjectOfType<BoardGameSetuper>().BoardInfoHolder.AllMapCharacters.Select(x => x.Id));
        }

        [Fact]
        public void SurvivorSelectedInTheListReplacesTheSelectedMemberAndTheTeamIsSaved()
        {
            var data = TestPlayer.Boot();
            BackendCharacterHelper.UnlockCharacter(ConstantsCharacters.Character.amy, Selrolor.Zombicide.Services.AmplitudeSDK.Events.AmplitudeContentUnlockReason.Bought, false).Done();
            ((IBackendCharacterHands)data.Characters["ch_doug"].Hands).LeftHand.SetItem(null).Done();
            var manager = UIWindowsManager.Instance;
            CampScreensTests.Click(manager.GetWindow(UIWindowID.camp), "ChapterButton");
            CampScreensTests.Click(manager.GetWindow(UIWindowID.mission_list), "MissionButton");
            CampScreensTests.Click(manager.GetWindow(UIWindowID.mission_profile), "TeamButton");
            var window = manager.GetWindow(UIWindowID.mission_team_selection).transform;
            var survivors = window.Find("Survivors/List");
            // The wait lasts until both lists are filled: one team member and three survivor
            // items.
            Runtime.RunUntil(() => window.Find("Team/List").childCount == 1 && survivors.childCount == 3, 100);
            var doug = data.Characters["ch_doug"];
            var amy = data.Characters["ch_amy"];
            Assert.Equal(new[] { doug }, data.Team.Members);
            Assert.False(window.Find("Ready/Start").gameObject.activeSelf);

            // the items' select buttons: the member Doug, then the survivor Amy
            var member = window.Find("Team/List").GetComponentInChildren<UIListItemSelectAction>();
            member.GetComponent<Button>().onClick.Invoke();
            // Selecting the member marks it selected, through the availability component on the
            // item's parent.
            Assert.True(member.transform.parent.GetComponentInChildren<UITeamIsSelectedAvailability>(true).IsAvailable);
            // Clicking Amy's button in the survivor list puts her in the selected member's place.
            survivors.GetComponentsInChildren<_UICharacter>().Single(item => item.Character == amy).GetComponentInChildren<Button>().onClick.Invoke();
            var stored = data.Storages.LocalStorage.Properties;
            // The saved "team" entry is read as a list of objects, and the wait lasts until it
            // holds Amy's id.
            Runtime.RunUntil(() => stored.ContainsKey("team") && ((IEnumerable<object>)stored["team"]).Contains("ch_amy"), 100);

            Assert.Equal(new[] { amy }, data.Team.Members);
            // Doug is gone from the saved team, which holds Amy alone.
            Assert.Equal(new object[] { "ch_amy" }, (IEnumerable<object>)stored["team"]);
            // the team's list follows: it shows Amy in Doug's place
            Runtime.RunUntil(() => window.Find("Team/List").GetComponentInChildren<_UICharacter>().Character == amy, 100);
            Assert.Same(amy, window.Find("Team/List").GetComponentInChildren<_UICharacter>().Character);
            // the unarmed Doug replaced by the armed Amy: the team is ready, its start shown at once
            Assert.True(window.Find("Ready/Start").gameObject.activeSelf);
        }
    }
}
