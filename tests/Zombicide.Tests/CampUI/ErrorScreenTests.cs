using System;
using Player;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Loading;
using UnityEngine.StandIn;
using Xunit;
using Object = UnityEngine.Object;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class ErrorScreenTests
    {
        [Fact]
        public void RequestedRestartShowsTheErrorAndItsButtonReloadsTheChain()
        {
            TestPlayer.Boot();
            var restarter = GamePlayer.ProjectRestarter;
            var screen = Object.FindObjectOfType<UIProjectRestarterErrorTypeSwitch>();
            var panel = screen.transform.Find("Error").gameObject;
            var camp = UIWindowsManager.Instance;
            Assert.False(panel.activeSelf);

            ProjectRestarter.RequestRestart(new InvalidOperationException("broken"));
            Assert.True(panel.activeSelf);
            Assert.Equal(UIProjectRestarterErrorType.ProjectRestarterError, screen.Value);
            CampScreensTests.Click(panel.transform, "RestartButton");
            var reloading = !GamePlayer.ProjectLoader.IsDone;
            var reloaded = Runtime.RunUntil(() => camp == null && UIWindowsManager.Instance != null && GamePlayer.ProjectLoader.IsDone, 3000);

            Assert.True(reloading);
            Assert.True(reloaded);
            Assert.False(restarter.IsRestartRrquested);
            Assert.Null(restarter.LastExecption);
            Assert.False(Object.FindObjectOfType<UIProjectRestarterErrorTypeSwitch>().transform.Find("Error").gameObject.activeSelf);
        }
    }
}
