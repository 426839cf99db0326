/*
 * Opens the flee popup from its UI button, confirms it, and checks that once the result screen
 * appears the game is over with the Flee status and the popup is closed.
 */
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class FleeTests
    {
        [Fact]
        public void ConfirmingTheFleePopupEndsTheGameAsFled()
        {
            var game = BoardGame.Play();

            Object.FindObjectOfType<UIOpenFleeAction>().GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            // The button opens the window registered as mission_flee in the window manager.
            var popup = UIWindowsManager.Instance.GetWindow(UIWindowID.mission_flee);
            Assert.True(popup.gameObject.activeInHierarchy);
            popup.GetComponent<UIFleePopup>().ConfirmButton.onClick.Invoke();
            // The result screen appearing marks the end of the flee.
            Runtime.RunUntil(() => Object.FindObjectOfType<UIResultScreen>() != null, 600);

            BoardGame.AssertNoErrors();
            Assert.Equal(GameTurn.GameOver, game.GameTurn);
            Assert.Equal(MissionStatus.Flee, game.MissionManager.MissionStatus);
            Assert.False(popup.gameObject.activeInHierarchy);
        }
    }
}
